/*
 * Manages the delivery record (DELIVERY) attached to an order (PEDIDOS). It creates and reads the
 * record, copies contact and address data onto it, changes the delivery type, note and schedule,
 * checks and applies the delivery fee, and validates edits and finalization. Each public method
 * looks rows up through the Options.Unit repositories, changes the entity, calls Modify, and turns
 * exceptions into response objects instead of letting them escape. Contact and address data live
 * on the delivery as copied columns, which is why several methods blank or overwrite the whole
 * address block together. Inicializar creates the two helper services used by the status update
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.Extensoes;
using Consumer.Services.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Pedidos
{
    public partial class DeliveryService : ServiceUnit, IDeliveryService
    {
        /// <summary>
        /// Created in Inicializar and stays null when SrvFactory is null. Only the status update
        /// path uses it, to manage the status message queue.
        /// </summary>
        private IComumPedidoService srvComumPedido;
        /// <summary>
        /// Created in Inicializar the same way. It reports online orders and inserts bot status
        /// entries during status updates.
        /// </summary>
        private IFilaMensagemService srvFilaMensagem;

        public override void Inicializar()
        {
            // The base initialization runs first, so Options and SrvFactory are available before
            // the helper services are created from them.
            base.Inicializar();
            srvComumPedido = SrvFactory?.CriarComumPedidoService(Options);
            srvFilaMensagem = SrvFactory?.CriarFilaMensagemService(Options);
        }

        /// <summary>
        /// Looks up the delivery by its order code and maps it to a DeliveryDto. A missing row
        /// comes back as a failed response, not as null.
        /// </summary>
        public SingleResponse<DeliveryDto> Selecionar(int codPedido)
        {
            try
            {
                var pedidosDelivery = Options.Unit.Delivery.Find(codPedido);
                if (pedidosDelivery == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                return new SingleResponse<DeliveryDto>(Mapper.Map(pedidosDelivery));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);

                return ex.Response.ToSingleResponse<DeliveryDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<DeliveryDto>(ex);
            }
        }

        /// <summary>
        /// Lists Entregador deliveries that carry an app identifier and are in status 'P' or 'S'.
        /// The courier's app identifier is read through the order, contact and courier chain with
        /// null-conditional access. Any missing link gives a null EntregadorId instead of an error.
        /// </summary>
        public ListResponse<PedidoAppEntregadorModel> ListarPedidosIntegrados()
        {
            ListResponse<PedidoAppEntregadorModel> response;

            try
            {
                var p = new EFSelectParam<DELIVERY>()
                {
                    Filter = r => r.IDENTIFICADORAPP != null && (r.STATUS == "P" || r.STATUS == "S") && r.CODIGOTIPOENTREGA == (int)EntregaTipos.Entregador
                };

                var lista = Options.Unit.Delivery.Select(p);

                var listaPedidos = new List<PedidoAppEntregadorModel>();

                foreach (var p1 in lista)
                {
                    var model = new PedidoAppEntregadorModel()
                    {
                        IdentificadorApp = p1.IDENTIFICADORAPP,
                        Status = p1.STATUS,
                        EntregadorId = p1.PEDIDOS?.CONTATOSCOLABORADOR?.ENTREGADOR?.IDENTIFICADORAPP
                    };

                    listaPedidos.Add(model);
                }

                response = new ListResponse<PedidoAppEntregadorModel>(listaPedidos);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                response = ex.Response.ToListResponse<PedidoAppEntregadorModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<PedidoAppEntregadorModel>(ex);
            }

            return response;
        }

        public IExecutionResponse Criar(int codPedido)
        {
            IExecutionResponse response;

            try
            {
                // Only one delivery row may exist per order code, so an existing row is rejected
                // before anything is created.
                var pedidosDelivery = Options.Unit.Delivery.Find(codPedido);

                if (pedidosDelivery != null)
                {
                    throw new RuleValidationException($"Item {codPedido} já existe.");
                }

                var pedido = Options.Unit.Pedido.Find(codPedido);

                if (pedido == null)
                {
                    throw new RuleValidationException($"Pedido {codPedido} não existe.");
                }

                CONTATOS? contato = null;

                // A client contact is optional. An order without one still gets a delivery row,
                // with null contact code, name and phones.
                if (pedido.CODIGOCONTATOCLIENTE != null)
                {
                    contato = Options.Unit.Contato.Find(pedido.CODIGOCONTATOCLIENTE.ToInt32());
                    if (contato == null)
                    {
                        throw new RuleValidationException($"Contato {pedido.CODIGOCONTATOCLIENTE} não existe.");
                    }
                }

                // New rows always start at status 'I' with the Entregador type. Only name and
                // phones come from the contact; the address block stays empty until an address is
                // linked.
                pedidosDelivery = new DELIVERY()
                {
                    CODIGOPEDIDO = codPedido,
                    STATUS = "I",
                    CODIGOTIPOENTREGA = (int)EntregaTipos.Entregador,
                    CODIGOCONTATO = contato?.CODIGO,
                    FONEPRINCIPAL = contato?.FONEPRINCIPAL,
                    FONECELULAR = contato?.FONECELULAR,
                    NOME = contato?.NOME,
                    CIDADE = "",
                    UF = "",
                    COMPLEMENTO = "",
                    REFERENCIA = ""
                };

                Options.Unit.Delivery.Add(pedidosDelivery);

                // An address is linked automatically only when the contact has exactly one. With
                // none, or several, the delivery is left without an address for the user to
                // choose, and a failed link sends the error response out of Criar.
                if (contato?.ENDERECOS?.Count == 1)
                {
                    var codigoEndereco = contato.ENDERECOS.FirstOrDefault()!.CODIGO;
                    VincularEndereco(codPedido, codigoEndereco).ThrowWhenFalse();
                }

                response = new ExecutionResponse();
            }
            catch (ResponseException e1)
            {
                Logger?.WriteException(e1);
                response = e1.Response.ToSingleResponse<DeliveryDto>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new SingleResponse<DeliveryDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Replaces the client data on the delivery with the given contact's name, phones and
        /// documents, and blanks the address block. Unlike DesvincularCliente, this leaves
        /// CODIGOTAXAENTREGA unchanged. The contact is checked before the delivery, so when both
        /// are missing the contact's error is the one reported.
        /// </summary>
        public IExecutionResponse VincularCliente(int codPedido, int codCliente)
        {
            IExecutionResponse response;

            try
            {
                var contato = Options.Unit.Contato.Find(codCliente);
                if (contato == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codCliente));
                }

                var pedido = Options.Unit.Delivery.Find(codPedido);
                if (pedido == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                pedido.CODIGOCONTATO = contato.CODIGO;
                pedido.NOME = contato.NOME;
                pedido.FONEPRINCIPAL = contato.FONEPRINCIPAL;
                pedido.FONECELULAR = contato.FONECELULAR;
                pedido.FONERECADOS = contato.FONERECADOS;
                pedido.CNPJOUCPF = contato.CNPJOUCPF;
                pedido.RGOUIE = contato.RGOUIE;

                // REMOVER ENDEREÇO ATUAL
                pedido.CODIGOENDERECO = null;
                pedido.ENDERECO = "";
                pedido.NUMERO = "";
                pedido.COMPLEMENTO = "";
                pedido.REFERENCIA = "";
                pedido.BAIRRO = "";
                pedido.CIDADE = "";
                pedido.UF = "";
                pedido.CEP = "";

                Options.Unit.Delivery.Modify(pedido);

                response = new ExecutionResponse();
                Logger?.WriteAlert($"Alteração do cliente do delivery {codPedido}");
            }
            catch (ResponseException e1)
            {
                Logger?.WriteException(e1);
                response = e1.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Puts the delivery back to an unidentified client. The contact code and fee code become
        /// null, the name becomes ConstantesPedido.NomeNaoInformado, and the phone, document and
        /// address fields become empty strings.
        /// </summary>
        public IExecutionResponse DesvincularCliente(int codPedido)
        {
            IExecutionResponse response;

            try
            {
                var pedido = Options.Unit.Delivery.Find(codPedido);

                if (pedido == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                pedido.CODIGOCONTATO = null;
                pedido.NOME = ConstantesPedido.NomeNaoInformado;
                pedido.FONEPRINCIPAL = "";
                pedido.FONERECADOS = "";
                pedido.FONECELULAR = "";
                pedido.CNPJOUCPF = "";
                pedido.RGOUIE = "";

                // REMOVER TAXA QUE ESTÁ VINCULADA
                pedido.CODIGOTAXAENTREGA = null;

                // REMOVER ENDEREÇO ATUAL
                pedido.CODIGOENDERECO = null;
                pedido.ENDERECO = "";
                pedido.NUMERO = "";
                pedido.COMPLEMENTO = "";
                pedido.REFERENCIA = "";
                pedido.BAIRRO = "";
                pedido.CIDADE = "";
                pedido.UF = "";
                pedido.CEP = "";

                Options.Unit.Delivery.Modify(pedido);

                response = new ExecutionResponse();
                Logger?.WriteAlert($"Alteração do cliente do delivery {codPedido}");
            }
            catch (ResponseException e1)
            {
                Logger?.WriteException(e1);
                response = e1.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Copies every field of the address row onto the delivery, including its fee code. The fee
        /// therefore follows the chosen address. The order's VALORENTREGA is not recalculated here;
        /// AtribuirValorTaxaEntrega does that from CODIGOTAXAENTREGA.
        /// </summary>
        public IExecutionResponse VincularEndereco(int codPedido, int codEndereco)
        {
            IExecutionResponse response;

            try
            {
                var endereco = Options.Unit.Endereco.Find(codEndereco);
                if (endereco == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codEndereco));
                }

                var pedido = Options.Unit.Delivery.Find(codPedido);
                if (pedido == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                pedido.CODIGOENDERECO = endereco.CODIGO;
                pedido.ENDERECO = endereco.LOGRADOURO;
                pedido.NUMERO = endereco.NUMERO;
                pedido.COMPLEMENTO = endereco.COMPLEMENTO;
                pedido.REFERENCIA = endereco.REFERENCIA;
                pedido.BAIRRO = endereco.BAIRRO;
                pedido.CIDADE = endereco.CIDADE;
                pedido.UF = endereco.UF;
                pedido.CEP = endereco.CEP;
                pedido.CODIGOTAXAENTREGA = endereco.CODIGOTAXAENTREGA;

                Options.Unit.Delivery.Modify(pedido);

                response = new ExecutionResponse();
                Logger?.WriteAlert($"Vinculação do endereço no delivery {codPedido}");
            }
            catch (ResponseException e1)
            {
                Logger?.WriteException(e1);
                response = e1.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Compares the fee the address would get now with the fee stored on the delivery and
        /// classifies the result. The fee service looks the fee up by CEP or mapping. A failed
        /// lookup is fatal only when forcarAtualizacao is true; otherwise the address's own stored
        /// fee code can still stand in.
        /// </summary>
        public async Task<SingleResponse<VerificacaoTaxaModel>> VerificarTaxaEntregaAsync(int codPedido, int codEndereco, bool forcarAtualizacao)
        {
            SingleResponse<VerificacaoTaxaModel> response;

            try
            {
                var srvContato = SrvCreator.CriarContatoService();
                var sEndereco = srvContato.SelecionarEndereco(codEndereco);
                if (!sEndereco.Success)
                {
                    // The failed address response is rethrown as is, so the caller receives the
                    // contact service's error.
                    throw new ResponseException(sEndereco);
                }

                var srvTaxaEntrega = SrvCreator.CriarTaxaEntregaService();
                var sTaxa = await srvTaxaEntrega.LocalizarPorCepOuMapeamentoAsync(sEndereco.Model!, forcarAtualizacao);
                if (!sTaxa.Success && forcarAtualizacao)
                {
                    throw new ResponseException(sTaxa);
                }

                var verificacao = new VerificacaoTaxaModel()
                {
                    Resultado = ResultadosVerificacaoTaxaEntrega.Igual
                };

                // Returns NaoEncontrado early only when neither source gives a fee: no lookup
                // result (or code 0) and no address fee code (null or 0). The message is the
                // lookup's error text.
                if (sTaxa.Model is null || sTaxa.Model?.Codigo == 0)
                {
                    if (sEndereco.Model?.CodigoTaxaEntrega is null || sEndereco.Model?.CodigoTaxaEntrega == 0)
                    {
                        verificacao.Resultado = ResultadosVerificacaoTaxaEntrega.NaoEncontrado;
                        verificacao.Mensagem = sTaxa.ErrorMessage;

                        response = new SingleResponse<VerificacaoTaxaModel>(verificacao);
                        return response;
                    }
                }

                // When forced, the fresh lookup wins and the address code is the fallback;
                // otherwise the address code wins. Example: lookup 8 and address 3 give 8 when
                // forced and 3 when not. Lookup 0 and address 3 give 3 either way, because a
                // lookup code of 0 is treated as null.
                if (forcarAtualizacao)
                    verificacao.CodigoTaxaEntrega = (sTaxa.Model?.Codigo is null or 0 ? null : sTaxa.Model?.Codigo) ?? sEndereco.Model?.CodigoTaxaEntrega;
                else
                    verificacao.CodigoTaxaEntrega = sEndereco.Model?.CodigoTaxaEntrega ?? sTaxa.Model?.Codigo;

                var p = new EFSelectOptions<PEDIDOS>(false);
                var pedidos = Options.Unit.Pedido.Find(codPedido, p);
                if(pedidos is null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                var p1 = new EFSelectOptions<DELIVERY>(false);
                var delivery = Options.Unit.Delivery.Find(codPedido, p1);
                if (delivery is null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                // Only the first matching check applies. No stored fee code gives OrigemNula, and
                // a different code gives Diferente. For an order that is not online, a
                // VALORENTREGA that differs gives ValorDivergente. That value is compared with the
                // lookup's value, or with the stored fee row's value when there was no lookup
                // result. Otherwise the initial Igual stands.
                if(delivery.CODIGOTAXAENTREGA == null)
                {
                    verificacao.Resultado = ResultadosVerificacaoTaxaEntrega.OrigemNula;
                }
                else if (delivery.CODIGOTAXAENTREGA != verificacao.CodigoTaxaEntrega)
                {
                    verificacao.Resultado = ResultadosVerificacaoTaxaEntrega.Diferente;
                }
                else if (!pedidos.IsOnline() && (sTaxa.Model is null
                    ? pedidos.VALORENTREGA != Options.Unit.TaxaEntrega.Find(delivery.CODIGOTAXAENTREGA.Value)?.VALOR
                    : pedidos.VALORENTREGA != sTaxa.Model.Valor))
                {
                    verificacao.Resultado = ResultadosVerificacaoTaxaEntrega.ValorDivergente;
                }

                response = new SingleResponse<VerificacaoTaxaModel>()
                {
                    Model = verificacao
                };
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<VerificacaoTaxaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<VerificacaoTaxaModel>(ex);
            }

            return response;
        }

        public IExecutionResponse AtualizarTipoEntrega(int codPedido, EntregaTipos tipo)
        {
            IExecutionResponse response;

            try
            {
                var pedidosDelivery = Options.Unit.Delivery.Find(codPedido);
                if (pedidosDelivery == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                // Ao atualizar o tipo de entrega, removemos o endereco para obriga-lo selecionar denovo e atualizar a taxa de acordo
                pedidosDelivery.CODIGOTIPOENTREGA = (int)tipo;

                // Only a type other than Entregador clears the address. Switching to Entregador
                // keeps any stored address, and the fee code is left as it was in both cases.
                if (tipo != EntregaTipos.Entregador)
                {
                    pedidosDelivery.ENDERECO = string.Empty;
                    pedidosDelivery.NUMERO = string.Empty;
                    pedidosDelivery.COMPLEMENTO = string.Empty;
                    pedidosDelivery.REFERENCIA = string.Empty;
                    pedidosDelivery.BAIRRO = string.Empty;
                    pedidosDelivery.CIDADE = string.Empty;
                    pedidosDelivery.UF = string.Empty;
                    pedidosDelivery.CEP = string.Empty;
                    pedidosDelivery.CODIGOENDERECO = null;
                }

                Options.Unit.Delivery.Modify(pedidosDelivery);

                response = new ExecutionResponse();
                Logger?.WriteAlert($"Alteração do tipo de entrega do delivery {codPedido}");
            }
            catch (ResponseException e1)
            {
                Logger?.WriteResponse(e1.Response);
                response = e1.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Overwrites the note with obs, so a null or empty value clears it.
        /// </summary>
        public IExecutionResponse AtualizarObservacao(int codPedido, string? obs)
        {
            IExecutionResponse response;

            try
            {
                var pedidosDelivery = Options.Unit.Delivery.Find(codPedido);
                if (pedidosDelivery == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                pedidosDelivery.OBSERVACAO = obs;
                Options.Unit.Delivery.Modify(pedidosDelivery);

                response = new ExecutionResponse();
            }
            catch (ResponseException e1)
            {
                Logger?.WriteResponse(e1.Response);
                response = e1.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                this.HandleFbException(SrvFactory.OrigemOperacao, e);
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// AGENDADO is derived from datahora, so the flag and ENTREGAPREVISTAEM always change
        /// together. A null value unschedules the delivery.
        /// </summary>
        public IExecutionResponse AtualizarAgendamento(int codPedido, DateTime? datahora)
        {
            IExecutionResponse response;

            try
            {
                var pedidosDelivery = Options.Unit.Delivery.Find(codPedido);
                if (pedidosDelivery == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                pedidosDelivery.AGENDADO = datahora != null;
                pedidosDelivery.ENTREGAPREVISTAEM = datahora;

                Options.Unit.Delivery.Modify(pedidosDelivery);

                response = new ExecutionResponse();
            }
            catch (ResponseException e1)
            {
                Logger?.WriteResponse(e1.Response);
                response = e1.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Collects every blocking reason instead of stopping at the first. It runs both
        /// DeliveryValidacao checks, for the out-for-delivery and the finished states, and builds
        /// the response from the list with CriarResponse.
        /// </summary>
        public IExecutionResponse ValidarEdicao(int codPedido)
        {
            IExecutionResponse response;

            var erros = new List<string>();

            try
            {
                var delivery = Options.Unit.Delivery.Find(codPedido);

                var r1 = DeliveryValidacao.VerificarSaiuParaEntrega(delivery!);
                if (!r1.Success)
                    erros.Add(r1.ErrorMessage!);

                r1 = DeliveryValidacao.VerificarFinalizadoEntregue(delivery!);
                if (!r1.Success)
                    erros.Add(r1.ErrorMessage!);

                response = erros.CriarResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }

            return response;
        }

        /// <summary>
        /// An order may be finished without a courier unless its delivery type resolves to
        /// Entregador. For Entregador, CODIGOCOLABORADOR must be non-null and non-zero. Example: an
        /// Entregador delivery with CODIGOCOLABORADOR 0 returns the message "É necessário informar
        /// o entregador."
        /// </summary>
        public IExecutionResponse ValidarFinalizacao(int codPedido)
        {
            IExecutionResponse response;

            var erros = new List<string>();

            try
            {
                var pedido = Options.Unit.Pedido.Find(codPedido);
                
                if (pedido.CODIGOCOLABORADOR == null || pedido.CODIGOCOLABORADOR == 0)
                {
                    var delivery = Options.Unit.Delivery.Find(codPedido);
                    var tipoEntrega = delivery.RetornarTipoEntrega();
                    if (tipoEntrega == EntregaTipos.Entregador)
                        erros.Add("É necessário informar o entregador.");
                }

                response = erros.CriarResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }

            return response;
        }

        /// <summary>
        /// Sets the order's VALORENTREGA from the fee row that the delivery's CODIGOTAXAENTREGA
        /// points to. With no fee code the value becomes 0. A fee code whose row cannot be found
        /// fails instead of zeroing the value.
        /// </summary>
        public IExecutionResponse AtribuirValorTaxaEntrega(int codPedido)
        {
            IExecutionResponse response;

            try
            {
                var pedidosDelivery = Options.Unit.Delivery.Find(codPedido);
                if (pedidosDelivery == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                var taxaEntrega = pedidosDelivery.CODIGOTAXAENTREGA;

                var pedido = Options.Unit.Pedido.Find(codPedido);
                if (taxaEntrega.HasValue)
                {
                    var taxa = Options.Unit.TaxaEntrega.Find(taxaEntrega.Value);
                    if (taxa == null)
                    {
                        throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, taxaEntrega));
                    }

                    pedido.VALORENTREGA = taxa.VALOR;
                }
                else
                {
                    pedido.VALORENTREGA = 0;
                }

                Options.Unit.Pedido.Modify(pedido);
                response = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                response = ex.Response.ToSingleResponse<DeliveryDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<DeliveryDto>(ex);
            }

            return response;
        }

        /// <summary>
        /// Returns true only for origin codes 4, 6 and 7. The status update uses it to decide
        /// whether to report the order online and notify the bot.
        /// </summary>
        private bool VerificarPedidoOnline(int codigoPedidoOrigem)
        {
            return codigoPedidoOrigem.In(4, 6, 7);
        }
    }
}
