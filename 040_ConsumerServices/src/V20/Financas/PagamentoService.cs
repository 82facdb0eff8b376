/*
 * Write-side payment operations plus checks tied to cash registers and fiscal rules. Salvar maps a
 * DTO onto a new or existing PAGAMENTOS entity, adds or modifies it, and re-reads it for the
 * response. Deletion is a soft delete: ExcluirPagamentoInternal stamps DATADELETE and, for
 * payments tied to a cash register, posts an estorno operation through srvCaixa, with a note built
 * by CriarObservacaoExclusao. ValidarPagamentos gathers fiscal errors for card, voucher and Pix
 * payments of an order. TransferirPedido moves an order's active payments to another order.
 * Inicializar must run before any deletion of a payment that has a cash register, because it
 * creates srvCaixa.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.Abstractions.Data.V2;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Services.Extensoes;
using Consumer.Services.Extensions;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.CaixaModels;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;



namespace Consumer.Services.V20.Financas
{
    public partial class PagamentoService : ServiceUnit, IPagamentoService
    {
        /// <summary>
        /// Cash-register service, set only in Inicializar; it stays null if SrvFactory is null.
        /// </summary>
        ICaixaService srvCaixa;
        #region Métodos Auxiliares

        /// <summary>
        /// Keeps an existing note first, then a " | " separator, then one of three messages:
        /// order-linked, current-account (names the contact), or generic. Example: note "Troca",
        /// user 7, order 42 gives "Troca | O usuário 7 excluiu um pagamento do pedido 42
        /// pertencente a esse caixa.".
        /// </summary>
        private string CriarObservacaoExclusao(int codigoUsuario, string obsExistente, PAGAMENTOS pagamento)
        {
            var sbObs = new StringBuilder();
            if (!string.IsNullOrEmpty(obsExistente))
            {
                sbObs.Append(obsExistente);
                sbObs.Append(" | ");
            }

            if (pagamento.CODIGOPEDIDO != null)
                sbObs.Append($"O usuário {codigoUsuario} excluiu um pagamento do pedido {pagamento.CODIGOPEDIDO.Value} pertencente a esse caixa.");
            else if (pagamento.CODIGOCONTACORRENTE != null && pagamento.CODIGOCONTACORRENTE > 0)
                sbObs.Append($"O usuário {codigoUsuario} excluiu um pagamento de fiado/conta corrente de {pagamento.CONTACORRENTE1.CONTATOS.NOME} pertencente a esse caixa.");
            else
                sbObs.Append($"O usuário {codigoUsuario} excluiu um pagamento pertencente a esse caixa.");

            return sbObs.ToString();
        }

        /// <summary>
        /// Overload that takes the user and the existing note from the exclusion parameter.
        /// </summary>
        private string CriarObservacaoExclusao(ExclusaoPagamentoParam param, PAGAMENTOS pagamento)
        {
            return CriarObservacaoExclusao(param.CodigoUsuario, param.ObsMovimentacaoCaixa, pagamento);
        }

        /// <summary>
        /// Builds an unsaved CAIXAOPERACAO of TIPO "E" whose VALORSAIDA equals the payment value,
        /// only when both the cash register and the payment form codes are positive; otherwise the
        /// result is null. Task.FromResult wraps a value already computed, so nothing runs
        /// asynchronously here.
        /// </summary>
        private async Task<CAIXAOPERACAO> CriarOperacaoExclusaoAutomaticaAsync(PAGAMENTOS pagamento, int codigoUsuario, string obsMovimentacaoCaixa)
        {
            CAIXAOPERACAO caixaOper = null;

            if (pagamento.CODIGOCAIXA > 0 && pagamento.CODIGOFORMAPAGAMENTO > 0)
            {
                var observacao = CriarObservacaoExclusao(codigoUsuario, obsMovimentacaoCaixa, pagamento);
                caixaOper = new CAIXAOPERACAO
                {
                    CODIGOCAIXA = pagamento.CODIGOCAIXA.Value,
                    CODIGOFORMAPAGAMENTO = pagamento.CODIGOFORMAPAGAMENTO.Value,
                    DATAOPERACAO = Options.Unit.Db.ObterDataHoraServidor(),
                    TIPO = "E",
                    VALORSAIDA = pagamento.VALOR,
                    OBSERVACAO = observacao,
                };
            }

            return await Task.FromResult(caixaOper);
        }

        /// <summary>
        /// Runs the base initialization first, then obtains the cash service from the factory.
        /// </summary>
        public override void Inicializar()
        {
            base.Inicializar();
            srvCaixa = SrvFactory?.CriarCaixaService();
        }

        /// <summary>
        /// Find without select options; an unknown code throws RuleValidationException instead of
        /// returning null.
        /// </summary>
        private PAGAMENTOS SelecionarValidacaoInternal(int codPagamento)
        {
            var pagamento = Options.Unit.Pagamento.Find(codPagamento);
            if (pagamento == null)
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPagamento));

            return pagamento;
        }
        #endregion Métodos Auxiliares

        /// <summary>
        /// Returns an empty DTO without touching the repository.
        /// </summary>
        public SingleResponse<PagamentoDto> Novo()
        {
            var dto = new PagamentoDto();
            return new SingleResponse<PagamentoDto>(dto);
        }

        public SingleResponse<PagamentoDto> Salvar(PagamentoDto dto)
        {
            try
            {
                // The DTO is validated before any lookup, so an invalid DTO never loads or changes
                // an entity.
                dto.GetValidationResponse().ThrowWhenFalse();

                PAGAMENTOS pagamento = new PAGAMENTOS();
                // Codigo 0 means insert; any other value must exist, or
                // SelecionarValidacaoInternal throws, so an unknown code is never inserted as new.
                if (dto.Codigo != 0)
                {
                    pagamento = this.SelecionarValidacaoInternal(dto.Codigo);
                }

                // For a new payment, pagamento is a fresh entity at this point. This line relies on
                // Mapper.Map to fill the entity.
                Mapper.Map(dto, pagamento);

                // Validates the entity again after mapping, because mapping can change values the
                // DTO check did not cover.
                pagamento.GetValidationResponse().ThrowWhenFalse();

                int codigo;
                // Branches on the entity's CODIGO after mapping: 0 goes to Add, whose return value
                // becomes the code; anything else goes to Modify.
                if (pagamento.CODIGO == 0)
                {
                    codigo = Options.Unit.Pagamento.Add(pagamento);
                }
                else
                {
                    codigo = pagamento.CODIGO;
                    Options.Unit.Pagamento.Modify(pagamento);
                }

                // Re-reads the stored row so the response reflects what the repository holds, not
                // the mapped DTO.
                pagamento = Options.Unit.Pagamento.Find(codigo);
                if (pagamento == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codigo));



                return new SingleResponse<PagamentoDto>(Mapper.Map(pagamento));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<PagamentoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<PagamentoDto>(ex);
            }
        }

        private void ExcluirPagamentoInternal(int codPagamento, ExclusaoPagamentoParam param)
        {
            // busca pagamento e valida se é de caixa valido.
            var pagamento = SelecionarValidacaoInternal(codPagamento);
            // Checks run before DATADELETE is set: not already excluded, then whether this user
            // may delete in the payment's cash register. A failure here leaves the entity
            // untouched.
            pagamento.VerificarExcluido().ThrowWhenFalse();
            if (pagamento.CODIGOCAIXA.HasValue)
            {
                this.srvCaixa.ValidarExclusaoUsuario(pagamento.CODIGOCAIXA.Value, param.CodigoUsuario).ThrowWhenFalse();
            }

            // cancela o registro e cria uma operação de movimentação de caixa.
            pagamento.DATADELETE = Options.Unit.Db.ObterDataHoraServidor();
            if (pagamento.CODIGOCAIXA.HasValue)
            {
                // Momento reuses the DATADELETE just stamped, so the cash operation and the soft
                // delete share one server timestamp.
                var operacaoParam = new CriacaoOperacaoParam
                {
                    Tipo = TiposMovimentacaoCaixa.SaidaExclusaoEstorno,
                    Valor = pagamento.VALOR.Value,
                    CodigoUsuario = param.CodigoUsuario,
                    Observacao = param.ObsMovimentacaoCaixa,
                    Momento = pagamento.DATADELETE
                };
                // Replaces the Observacao set above; the caller's note survives as the prefix
                // built by CriarObservacaoExclusao.
                operacaoParam.Observacao = CriarObservacaoExclusao(param, pagamento);

                if (pagamento.CODIGOFORMAPAGAMENTO.HasValue)
                {
                    operacaoParam.CodigoFormaPagamento = pagamento.CODIGOFORMAPAGAMENTO.Value;
                }
                // The cash operation is created before Modify, so if it fails the payment is never
                // marked deleted.
                this.srvCaixa.CriarOperacao(pagamento.CODIGOCAIXA.Value, operacaoParam).ThrowWhenFalse();
            }

            // Persists the soft delete; the row stays in place with DATADELETE set.
            Options.Unit.Pagamento.Modify(pagamento);
        }

        /// <summary>
        /// Wraps the single-payment deletion, returning a success message or the failure as a
        /// response.
        /// </summary>
        public IExecutionResponse Excluir(int codPagamento, ExclusaoPagamentoParam param)
        {
            try
            {
                ExcluirPagamentoInternal(codPagamento, param);
                return new ExecutionResponse(true, PedidoServiceRes.PagamentoEstornadoExcluidoSucesso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<PedidoDto>(ex);
            }
        }

        public IExecutionResponse ExcluirPedido(int codPedido, ExclusaoPagamentoParam param)
        {
            IExecutionResponse resposta;
            try
            {
                // Deletes the order's active payments one by one. The first failure ends the loop,
                // and payments handled before it have already gone through Modify and their cash
                // operations.
                foreach (var cod in this.Options.Unit.Pagamento.ListarPedido(codPedido, true))
                    ExcluirPagamentoInternal(cod.CODIGO, param);
                resposta = new ExecutionResponse(true, PedidoServiceRes.PagamentoEstornadoExcluidoSucesso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                resposta = ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                resposta = new SingleResponse<PedidoDto>(ex);
            }
            return resposta;
        }

        /// <summary>
        /// Collects every error instead of stopping at the first, so the caller gets one message
        /// per missing item across all active payments.
        /// </summary>
        public IExecutionResponse ValidarPagamentos(int codPedido)
        {
            IExecutionResponse resposta;
            var erros = new List<string>();
            try
            {
                var pagamentos = this.Options.Unit.Pagamento.ListarPedido(codPedido, true);

                // Configuration is read only when the order has active payments; with none, the
                // result is success.
                if (pagamentos.Count() > 0)
                {

                    //verifica se Produto exige que valide Codigo Pos/Maquininha

                    FiscalConfig fiscalConfig = ConfiguracaoFlyweight.GetFiscalConfig(false);

                    var srvConfiguracao = ConfiguracaoFlyweight.CreateConfiguracaoService();
                    var responseExigirInfoPagtoCartaoPix = srvConfiguracao.Selecionar<bool>(ParametrosEnum.ExigirInfoPagtoCartaoPix);
                    // A failed parameter read throws and is returned through the catch block as an
                    // error response.
                    responseExigirInfoPagtoCartaoPix.ThrowWhenFalse();

                    bool exigirInfoPagtoCartaoPix = responseExigirInfoPagtoCartaoPix.Model;

                    // Checks run only when a fiscal config exists, it is active, and the
                    // ExigirInfoPagtoCartaoPix parameter is true.
                    if (fiscalConfig != null && fiscalConfig.Ativo && exigirInfoPagtoCartaoPix)
                    {
                        foreach (var pagamento in pagamentos)
                        {
                            var isDeliveryNumeroZeroTipoEntrega1 = false;
                            // The test is
                            // CODIGOTIPOENTREGA == 1 on an order with NUMERO 0. Orders that match
                            // skip every check below.
                            if (pagamento.PEDIDOS != null && pagamento.PEDIDOS.NUMERO == 0 && pagamento.PEDIDOS.DELIVERY != null
                                && pagamento.PEDIDOS.DELIVERY.CODIGOTIPOENTREGA == (int)EntregaTipos.DeliveryEntregarNoEndereco)
                            {
                                isDeliveryNumeroZeroTipoEntrega1 = true;
                            }

                            if (!isDeliveryNumeroZeroTipoEntrega1)
                            {
                                // For the card and voucher fiscal codes RequerDadosPagamento asks a POS for, either a POS code or a PayGo TEF
                                // transaction satisfies the device check. An authorization number
                                // is required either way.
                                if (pagamento.FORMASPAGAMENTO.CODIGOFISCAL == (int)MeioPagamentoFiscal.CartaoCredito || pagamento.FORMASPAGAMENTO.CODIGOFISCAL == (int)MeioPagamentoFiscal.CartaoDebito ||
                                     pagamento.FORMASPAGAMENTO.CODIGOFISCAL == (int)MeioPagamentoFiscal.ValeRefeicao || pagamento.FORMASPAGAMENTO.CODIGOFISCAL == (int)MeioPagamentoFiscal.ValeAlimentacao)
                                {


                                    // A missing POS code is accepted when a PayGo TEF transaction
                                    // code is present; only when both are missing is an error
                                    // added.
                                    if (pagamento.CODIGOPOS == null)
                                    {
                                        if (!pagamento.CODTEFTRANPAYGO.HasValue)
                                        {
                                            erros.Add($"É necessário informar a maquininha da transação POS para emissão de NFC-e no seu Estado. Cadastrar no menu APPS -> CUPOM FISCAL -> POS. Ajustar Pagamento {pagamento.FORMASPAGAMENTO.DESCRICAO} {pagamento.OPERADORACARTAO1.NOME},Valor R$ {pagamento.VALOR.ConverterComCasasDecimaisBr(2)}");
                                        }
                                    }
                                    // A null, empty or whitespace-only authorization number adds a
                                    // second, separate error. Example: a credit card payment with
                                    // no POS, no TEF and a blank number yields two messages.
                                    if (pagamento.NUMEROAUTORIZACAOCARTAO == null || pagamento.NUMEROAUTORIZACAOCARTAO.Trim().Length == 0)
                                    {

                                        erros.Add($"É necessário informar o número de autorização da transação POS para emissão de NFC-e no seu Estado. Ajustar Pagamento {pagamento.FORMASPAGAMENTO.DESCRICAO} {pagamento.OPERADORACARTAO1.NOME},Valor R$ {pagamento.VALOR.ConverterComCasasDecimaisBr(2)}");
                                    }
                                }

                                // Pix has no device check; only the transaction identification,
                                // stored in NUMEROAUTORIZACAOCARTAO, is required.
                                if (pagamento.FORMASPAGAMENTO.CODIGOFISCAL == (int)MeioPagamentoFiscal.PagamentoInstantaneoPix)
                                {
                                    if (pagamento.NUMEROAUTORIZACAOCARTAO == null || pagamento.NUMEROAUTORIZACAOCARTAO.Trim().Length == 0)
                                    {
                                        erros.Add($"É necessário informar o número de identificação da transação Pix para emissão de NFC-e no seu Estado. Ajustar Pagamento {pagamento.FORMASPAGAMENTO.DESCRICAO} {pagamento.OPERADORACARTAO1.NOME},Valor R$ {pagamento.VALOR.ConverterComCasasDecimaisBr(2)}");
                                    }
                                }
                            }
                        }
                    }
                }

                // Success when no errors were collected; otherwise a failed response carrying all
                // messages.
                if (erros.Count == 0)
                {
                    resposta = new ExecutionResponse();
                }
                else
                    resposta = new ExecutionResponse(false) { ErrorMessages = erros };

            }

            catch (Exception ex)
            {

                resposta = new ExecutionResponse(ex);
            }
            return resposta;
        }

        private void TransferirPagamentoInternal(int codPedidoDestino, int codPagamento)
        {
            // Rejects payments that are already cancelled, and moves to the order they already
            // belong to.
            var pagamento = SelecionarValidacaoInternal(codPagamento);
            if (pagamento.DATADELETE.HasValue)
                throw new RuleValidationException($"Pagamento {codPagamento} já cancelado.");
            else if (pagamento.CODIGOPEDIDO == codPedidoDestino)
                throw new RuleValidationException($"Pedido de origem e destino é o mesmo.");
            // Records the previous order in the note. Example: "Mesa 3" from order 12 becomes
            // "Mesa 3-Origem: 12"; a null note gives "-Origem: 12". The result goes through
            // LadoEsquerdo(255).
            pagamento.OBSERVACAO = (pagamento.OBSERVACAO + $"-Origem: {pagamento.CODIGOPEDIDO}").LadoEsquerdo(255);
            pagamento.CODIGOPEDIDO = codPedidoDestino;

            Options.Unit.Pagamento.Modify(pagamento);
        }

        public IExecutionResponse TransferirPedido(int codPedidoOrigem, int codPedidoDestino)
        {
            IExecutionResponse resposta;
            try
            {
                // Takes the codes of the source order's active payments. The first failing
                // transfer stops the loop, and earlier payments have already been modified.
                foreach (var cod in Options.Unit.Pagamento.ListarCodigoPedido(codPedidoOrigem, true))
                    TransferirPagamentoInternal(codPedidoDestino, cod);
                resposta = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                resposta = new ExecutionResponse(ex);
            }
            return resposta;
        }

        /// <summary>
        /// There is no try/catch, so the RuleValidationException and any repository error reach the
        /// caller directly.
        /// </summary>
        public ListResponse<PedidoPagamentoVisaoModel> SelecionarListaResumo(int codPedido)
        {
            List<PedidoPagamentoVisaoModel> lista = null;

            var pagamentos = Options.Unit.Pagamento.ListarPedido(codPedido, true);
            if (pagamentos == null)
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

            lista = pagamentos.Select(x =>

                    new PedidoPagamentoVisaoModel()
                    {
                        FormaPagamento = x.FormaPagamentoOperadoraCartao + " (Caixa #" + x.CODIGOCAIXA + ")",
                        ValorPago = x.VALOR,
                        Observacao = x.OBSERVACAO,
                        ValorTroco = x.VALORTROCO
                    }
            ).ToList();

            // Adds one "Fiado" line from the order's last current-account entry, with a null
            // CREDITO shown as 0.
            var contaCorrente = Options.Unit.ContaCorrente.SelecionarUltimoPedido(codPedido);
            if (contaCorrente != null)
            {
                PedidoPagamentoVisaoModel m = new PedidoPagamentoVisaoModel()
                {
                    FormaPagamento = "Fiado",
                    Observacao = contaCorrente.CONTATOS.NOME,
                    ValorContaCorrente = contaCorrente.CREDITO.GetValueOrDefault()
                };
                lista.Add(m);
            }

            return new ListResponse<PedidoPagamentoVisaoModel>(lista);
        }

        /// <summary>
        /// Active payments only, mapped with MapToPagamentoVisaoModel in repository order.
        /// </summary>
        public ListResponse<PagamentoVisaoModel> SelecionarVisao(int codPedido)
        {
            try
            {
                PagamentoVisaoModel elto;
                var pagamentos = Options.Unit.Pagamento.ListarPedido(codPedido, true);

                List<PagamentoVisaoModel> lista = new List<PagamentoVisaoModel>();
                foreach (var r in pagamentos)
                {
                    elto = Mapper.MapToPagamentoVisaoModel(r);
                    lista.Add(elto);
                };
                return new ListResponse<PagamentoVisaoModel>(lista);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<PagamentoVisaoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<PagamentoVisaoModel>(ex);
            }
        }

        public SingleResponse<bool> VerificarCaixaAbertoPedido(int codPedido)
        {
            try
            {
                // True when any payment of the order belongs to a cash register with no
                // DATAFECHAMENTO. The filter does not look at DATADELETE, so cancelled payments
                // count too.
                var filter = new EFFilterParam<PAGAMENTOS>
                {
                    Filter = r => r.CODIGOPEDIDO == codPedido && r.CAIXA.DATAFECHAMENTO == null
                };
                var model = new SingleResponse<bool>(Options.Unit.Pagamento.Exists(filter));
                return model;
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }
    }
}
