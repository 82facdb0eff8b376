/*
 * Operations on a single order (PEDIDOS): most public methods load the order through
 * SelecionarValidacaoInternal, change a few columns, save it with Options.Unit.Pedido.Modify, and
 * turn any exception into a response object instead of letting it escape. Order passwords (SENHA)
 * are handled by a pair of helpers: one reads the order configuration to decide whether an order
 * type uses a password, and the other takes the next value from the command unit. PrepararCardapio
 * instead works over every pending digital-menu order, creating a PEDIDOCARDAPIO record with a
 * random four-digit code for each one.
 */
using System;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Consumer.Common.RetryPattern;
using Consumer.Abstractions.RetryPattern;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.Resources.App;
using Consumer.Resources.Services;
using Consumer.Services.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.Db.Firebird;
using System.Data.Entity.Core;
using System.Data.SqlClient;
using Consumer.Providers.Application;
using CALVONO.Common.Fiscal;
using Consumer.CommonObjects.Logging;

namespace Consumer.Services.V20.Pedidos
{
    public partial class PedidoService : ServiceUnit, IPedidoService
    {
        /// <summary>
        /// Closes the order by stamping DATAFECHAMENTO. The result is a plain success or failure
        /// response, and no exception leaves the method.
        /// </summary>
        public IExecutionResponse Finalizar(int codPedido, FinalizacaoPedidoParam param)
        {
            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido);

                // The closing time comes from the database server instead of the local clock.
                pedido.DATAFECHAMENTO = Options.Unit.Db.ObterDataHoraServidor();

                var response = Options.Unit.Pedido.Modify(pedido);

                // Modify returns a count, and 0 means no row was written, so it is reported as a
                // save error.
                if (response == 0)
                {
                    return new ExecutionResponse(false, PadraoRes.ErroAoSalvar);
                }

                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                // A ResponseException already carries a prepared response, so it is logged as a
                // response and converted rather than wrapped as a generic error.
                Logger?.WriteResponse(e.Response);
                return e.Response.ToExecutionResponse();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Undoes Finalizar by clearing the closing date and the fiado contact and setting
        /// CONTASOLICITADA back to "no".
        /// </summary>
        public IExecutionResponse Reabrir(int codPedido)
        {
            try
            {
                PEDIDOS pedido = SelecionarValidacaoInternal(codPedido);

                pedido.DATAFECHAMENTO = null;
                pedido.CODIGOCONTATOFIADO = null;
                pedido.CONTASOLICITADA = OpcoesSN.Nao;

                var response = Options.Unit.Pedido.Modify(pedido);

                if (response == 0)
                {
                    return new ExecutionResponse(false, PadraoRes.ErroAoSalvar);
                }

                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response.ToExecutionResponse();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Sets or clears the order's client and rebuilds the fields that depend on it.
        /// </summary>
        public IExecutionResponse AlterarCliente(int codPedido, AtualizacaoClienteParam param)
        {
            try
            {
                PEDIDOS pedido = SelecionarValidacaoInternal(codPedido);

                pedido.CODIGOCONTATOCLIENTE = param.CodigoCliente;

                // The delivery value is zeroed only for orders that are not online, so online
                // orders keep theirs.
                if (!pedido.IsOnline())
                {
                    pedido.VALORENTREGA = 0;
                }

                // The flag is reset first, so a null CodigoCliente (client removed) leaves it at
                // 0. When a client is given, the flag is replaced by that client's value.
                pedido.ICMSDESONDIMINUIVALORNF = 0;

                if (param.CodigoCliente.HasValue)
                {
                    var modelCliente = Options.Unit.Contato.Find(param.CodigoCliente.ToInt32());

                    if (modelCliente == null)
                    {
                        // An unknown client code stops the change before Modify runs, and a catch
                        // block below turns it into a failed response.
                        throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, param.CodigoCliente));
                    }

                    pedido.ICMSDESONDIMINUIVALORNF = modelCliente.ICMSDESONDIMINUIVALORNF;
                }

                Options.Unit.Pedido.Modify(pedido);

                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Replaces the order's observation text, which is stored in the NOME column.
        /// </summary>
        public IExecutionResponse AlterarObservacao(int codPedido, string observacao)
        {
            try
            {
                // FixedStrategy is built with 2 and a 5-second interval, and the Firebird error
                // detection strategy decides which failures count for another attempt.
                IRetryStrategy mainRetryStrategy = new FixedStrategy(2, TimeSpan.FromSeconds(5));
                IErrorDetectionStrategy mainErrorDetectionStrategy = new FbErrorDetectionStrategy();

                return new RetryExecutor(Logger).Execute(mainRetryStrategy, mainErrorDetectionStrategy, () =>
                {
                    // The order is reloaded inside the lambda, so every attempt starts from a
                    // freshly read entity.
                    PEDIDOS pedido = SelecionarValidacaoInternal(codPedido);

                    pedido.NOME = observacao;
                    Options.Unit.Pedido.Modify(pedido);

                    return new ExecutionResponse();
                });
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Moves the order between "closing" and "typing" states by setting CONTASOLICITADA. It can
        /// also mirror that state into the print-request flag.
        /// </summary>
        public IExecutionResponse DefinirStatusFechamento(int codPedido, DefinicaoStatusFechamentoParam param)
        {
            try
            {
                var impressaoSolicitada = "";

                PEDIDOS pedido = SelecionarValidacaoInternal(codPedido);

                // Starts from the current print flag, so a status other than the two handled cases
                // leaves IMPRESSAOSOLICITADA as it was.
                impressaoSolicitada = pedido.IMPRESSAOSOLICITADA;

                switch (param.StatusFechamento)
                {
                    case PedidosStatusFechamento.Fechamento:
                        pedido.CONTASOLICITADA = OpcoesSN.Sim;

                        impressaoSolicitada = OpcoesSN.Sim;
                        break;
                    case PedidosStatusFechamento.Digitacao:
                        pedido.CONTASOLICITADA = OpcoesSN.Nao;

                        impressaoSolicitada = OpcoesSN.Nao;
                        break;
                    default:
                        break;
                }

                var pedidoConfig = ConfiguracaoFlyweight.GetPedidoConfig();
                // The print flag is written only when the configuration asks for it and the call
                // comes from the Comanda. In every other case just CONTASOLICITADA changes.
                if (pedidoConfig.ImprimeContaAoMarcarFechamento && param.OrigemOperacao == OrigemOperacao.Comanda)  // Sinaliza a impressão da conta ao marcar fechamento pela comanda
                {
                    pedido.IMPRESSAOSOLICITADA = impressaoSolicitada;
                }

                Options.Unit.Pedido.Modify(pedido);

                return new ExecutionResponse();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Stores the given option in IMPRESSAOSOLICITADA exactly as passed.
        /// </summary>
        public IExecutionResponse SolicitarImpressaoConta(int codPedido, string opcao)
        {
            try
            {
                PEDIDOS pedido = SelecionarValidacaoInternal(codPedido);

                pedido.IMPRESSAOSOLICITADA = opcao;
                Options.Unit.Pedido.Modify(pedido);

                return new ExecutionResponse();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Builds a code from 4 cryptographically random bytes read as an unsigned int. The
        /// remainder mod 8999 lies between 0 and 8998, so the result ranges from 1000 to 9998; for
        /// example, 9000 gives 9000 % 8999 = 1, which yields 1001. Codes are not checked against
        /// each other.
        /// </summary>
        static int GerarSenhaCardapio()
        {
            var bytes = new byte[4];

            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            return 1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 8999);
        }

        /// <summary>
        /// Registers every digital-menu order that has no PEDIDOCARDAPIO yet and is not deleted,
        /// taking them in ascending CODIGO order. Each one gets a PEDIDOCARDAPIO with a new code.
        /// Only when the configuration asks for a menu password are the orders also returned to the
        /// caller with their codes.
        /// </summary>
        public ListResponse<CardapioPedidoModel> PrepararCardapio()
        {
            try
            {
                List<CardapioPedidoModel> model = new List<CardapioPedidoModel>();

                PedidoConfig pedidoConfig = ConfiguracaoFlyweight.GetPedidoConfig();

                String identificadorPedido = "";

                // Sets the label prefix shown with the order number; with the table option and
                // NUMERO 12 the label reads "Mesa 12", otherwise "Comanda 12".
                if (pedidoConfig.Opcao == OpcoesSenha.ConfigMesa)
                {
                    identificadorPedido = "Mesa";
                }
                else
                {
                    identificadorPedido = "Comanda";
                }

                var parameter = new EFSelectParam<PEDIDOS>
                {
                    Filter = r => r.CODIGOPEDIDOORIGEM == (short)PedidoOrigens.CardapioDigital && r.PEDIDOCARDAPIO == null && r.DATADELETE == null,
                    //Essa busca garante o codigo de cada pedido e também pode mostrar como está a fila(em ordem de chegada)
                    Order = r => r.OrderBy(s => s.CODIGO)
                };
                foreach (var item in Options.Unit.Pedido.Select(parameter))
                {
                    var senha = GerarSenhaCardapio().ToString();

                    PEDIDOCARDAPIO pedidoCardapio = new PEDIDOCARDAPIO
                    {
                        CODIGOPEDIDO = item.CODIGO,
                        SENHA = senha,
                        DATAINSERT = DateTime.Now
                    };

                    // The record is added whether or not the password is requested. The list below
                    // may therefore be empty even when orders were processed.
                    Options.Unit.PedidoCardapio.Add(pedidoCardapio);

                    if (pedidoConfig.SolicitarSenhaCardapioDigital)
                    {
                        model.Add(new CardapioPedidoModel
                        {
                            CodigoPedido = item.CODIGO,
                            MesaComanda = identificadorPedido + " " + item.NUMERO,
                            NomeCliente = item.CONTATOS?.PrimeiroNome ?? Mensagens.NaoInformado,
                            Senha = senha
                        });
                    }
                }

                return new ListResponse<CardapioPedidoModel>(model);

            }
            catch (DataException e)
            {
                Logger?.WriteException(e);
                return DbErrorHandler.HandleException(e).ToListResponse<CardapioPedidoModel>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ListResponse<CardapioPedidoModel>(e);
            }
        }

        /// <summary>
        /// Fills the recipient document from the order's client. Orders that already have a
        /// document, or have no client, are left untouched and still report success.
        /// </summary>
        public IExecutionResponse AtribuirDocumento(int codPedido)
        {
            try
            {
                var item = SelecionarValidacaoInternal(codPedido);

                if (item.NUMERODOCUMENTODESTINATARIO != null || item.CODIGOCONTATOCLIENTE == null)
                {
                    return new ExecutionResponse();
                }

                int codigoCliente = Convert.ToInt32(item.CODIGOCONTATOCLIENTE);

                // The client comes from the client service, and its response is checked before
                // Model is read.
                var contato = srvCliente.Selecionar(codigoCliente);
                contato.ThrowWhenFalse();
                var model = contato.Model;

                item.NUMERODOCUMENTODESTINATARIO = model.Documento;
                // The type defaults to CPF and is replaced by the client's own type unless that
                // type is Nenhum.
                item.TIPODOCUMENTODESTINATARIO = (short)TiposDocumentoDestinatario.CPF;
                if(model.TipoDocumento != TiposDocumentoDestinatario.Nenhum) 
                {
                    item.TIPODOCUMENTODESTINATARIO = (short)model.TipoDocumento;
                }

                Options.Unit.Pedido.Modify(item);

                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Writes the caller's document number and type as given, replacing any document already on
        /// the order.
        /// </summary>
        public IExecutionResponse AtribuirDocumento(int codPedido, DocumentoClienteParam param)
        {
            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido);

                pedido.NUMERODOCUMENTODESTINATARIO = param.Numero;
                pedido.TIPODOCUMENTODESTINATARIO = (short)param.Tipo;

                Options.Unit.Pedido.Modify(pedido);

                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Returns true when no open (no DATAFECHAMENTO) and non-deleted order already uses the
        /// given password. Closed or deleted orders do not block reuse.
        /// </summary>
        bool VerificarSenhaDisponivelInternal(int senha)
        {
            var disponivel = false;

            var param = new EFFilterParam<PEDIDOS>
            {
                Filter = r => r.DATAFECHAMENTO == null && r.DATADELETE == null && r.SENHA == senha
            };

            var qtdePedido = Options.Unit.Pedido.Count(param);

            if (qtdePedido == 0)
            {
                disponivel = true;
            }

            return disponivel;
        }

        /// <summary>
        /// Decides whether an order type uses passwords. It returns false when the feature is off;
        /// otherwise it checks for the type's letter in ModulosSenha (B balcão, C comanda, D
        /// delivery, M mesa). Any other type gives false.
        /// </summary>
        bool VerificarModuloSenhaInternal(PedidosTipo tipo)
        {
            bool retorno = false;
            var config = ConfiguracaoFlyweight.GetPedidoConfig();

            if (!config.UtilizaSenha)
            {
                return retorno;
            }

            switch (tipo)
            {
                case PedidosTipo.Balcao:
                    retorno = config.ModulosSenha.Contains("B");
                    break;
                case PedidosTipo.Comanda:
                    retorno = config.ModulosSenha.Contains("C");
                    break;
                case PedidosTipo.Delivery:
                    retorno = config.ModulosSenha.Contains("D");
                    break;
                case PedidosTipo.Mesa:
                    retorno = config.ModulosSenha.Contains("M");
                    break;
            }

            return retorno;
        }

        public SingleResponse<bool> VerificarModuloSenha(PedidosTipo tipo)
        {
            try
            {
                // Exposes the internal check as a response, turning configuration read errors into
                // a failed response.
                return new SingleResponse<bool>(VerificarModuloSenhaInternal(tipo));
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<bool>(e);
            }
        }

        /// <summary>
        /// Reports whether a password should be generated for the order. An order that already has
        /// a SENHA gives false; otherwise the answer depends on whether its type's module uses
        /// passwords.
        /// </summary>
        public SingleResponse<bool> VerificarSenha(int codPedido)
        {
            try
            {
                SingleResponse<bool> response;
                bool gerar = false;

                var pedido = SelecionarValidacaoInternal(codPedido);

                if (pedido.SENHA != null)
                {
                    response = new SingleResponse<bool>(gerar);
                    return response;
                }

                var tipoPedido = pedido.RetornarTipo();

                gerar = VerificarModuloSenhaInternal(tipoPedido);

                response = new SingleResponse<bool>(gerar);
                return response;
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response.ToSingleResponse<bool>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<bool>(e);
            }
        }

        int GerarSenhaInternal()
        {
                // The unique value comes from the command unit's SelecionarSenhaUnica.
                return Options.CmdUnit.PedidoCmd.SelecionarSenhaUnica();
            }

        public SingleResponse<int> GerarSenha()
        {
            try
            {
                return new SingleResponse<int>(GerarSenhaInternal());
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response.ToSingleResponse<int>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<int>(e);
            }
        }

        /// <summary>
        /// Generates a password and stores it on the order, replacing any existing one.
        /// </summary>
        public IExecutionResponse AtribuirSenha(int codPedido)
        {
            try
            {
                // The password is generated before the order is loaded, so a value is still drawn
                // when the order later fails validation.
                var novaSenha = GerarSenhaInternal();

                var pedido = SelecionarValidacaoInternal(codPedido);

                pedido.SENHA = novaSenha;

                Options.Unit.Pedido.Modify(pedido);

                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Tells whether the order may be closed from the mobile comanda. With fiscal emission
        /// inactive it always allows.
        /// </summary>
        public SingleResponse<bool> VerificarOrigemFechamento(int codPedido, OrigemOperacao origem)
        {
            bool permitido = true;
            string mensagem = null;

            try
            {
                var fiscalConfig = ConfiguracaoFlyweight.GetFiscalConfig();

                if (!fiscalConfig.Ativo)
                {
                    return new SingleResponse<bool>(permitido);
                }

                // The order is loaded with the second argument false, unlike the other calls in
                // this class.
                var pedido = SelecionarValidacaoInternal(codPedido, false);

                if (pedido.CODIGOPEDIDOORIGEM == (short)PedidoOrigens.Desktop)
                {
                    permitido = false;
                    mensagem = "Não é possível finalizar este pedido na Comanda Mobile. Motivo: o pedido foi aberto no PDV e precisar ser finalizado no PDV devido as regras da emissão fiscal.";
                }

                // The response itself is a success, and the refusal is carried in the boolean
                // value and the message. Callers must read the value, not only the success state.
                return new SingleResponse<bool>(true, mensagem, permitido);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<bool>(e);
            }
        }
    }
}
