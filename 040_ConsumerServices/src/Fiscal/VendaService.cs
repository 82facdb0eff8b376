/*
 * Runs the steps that must happen before a sales note for an order is sent: updating the order's
 * emission state, validating emission and availability, optionally calculating taxes, generating
 * the note, validating it and saving it through InfoService. Each step's response goes through
 * ThrowWhenFalse, so the first failing step stops the chain and its response is logged and
 * returned. The services are obtained in Inicializar through SrvCreator and must exist before
 * ExecutarPreEnvioVenda runs.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Fiscal.Info;
using Consumer.Services.Pedido;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Serviço de Venda
    /// </summary>
    public class VendaService : ServiceContext
    {
        #region Services
        private CalculadoraFiscalService srvCalculadoraFiscal;
        private Info.GeradorFiscalService srvGeradorFiscal;
        private InfoService srvInfo;
        private PedidoService srvPedido;
        private ValidadorFiscalService validador;
        #endregion

        /// <summary>
        /// Serviço de Venda
        /// </summary>
        public VendaService() { }

        /// <summary>
        /// Parametriza o serviço com 
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="connectionString"></param>
        public VendaService(ILogger logger, string connectionString) : base(logger, connectionString) { }

        /// <summary>
        /// Parametriza o serviço com 
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="context"></param>
        public VendaService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        /// <inheritdoc/>
        public override void Inicializar()
        {
            // With the null-conditional call, a null SrvCreator leaves all five services null, and
            // ExecutarPreEnvioVenda then fails with an exception that is caught and returned as a
            // failed response.
            srvCalculadoraFiscal = SrvCreator?.CriarCalculadoraFiscalService();
            srvPedido = SrvCreator?.CriarPedidoService();
            validador = SrvCreator?.CriarValidadorFiscalService();
            srvGeradorFiscal = SrvCreator?.CriarGeradorFiscalService();
            srvInfo = SrvCreator?.CriarInfoService();
        }

        /// <summary>
        /// Executa todas as operações necessárias de pré envio da venda
        /// </summary>
        /// <param name="param">Param Nota de Venda</param>
        /// <param name="modeloDoc">Modelo Documento Fiscal</param>
        /// <returns></returns>
        public SingleResponse<long> ExecutarPreEnvioVenda(Info.DadosNotaVendaParam param, ModelosDocumentoFiscal modeloDoc)
        {
            try
            {
                Logger?.WriteInfo($"Atualizar Situacao Emissao Nota Pedido: {param.CodigoPedido}");
                // The order state is updated before any validation, and this method does not undo
                // that update when a later step fails.
                srvPedido.AtualizarSituacaoEmissaoNotaPedido(param.CodigoPedido).ThrowWhenFalse();

                Logger?.WriteInfo($"Validar Emissao: {param.CodigoPedido}");
                validador.ValidarEmissao(param.CodigoPedido, modeloDoc).ThrowWhenFalse();

                Logger?.WriteInfo($"Verificar Disponibilidade Emissao: {param.CodigoPedido}");
                srvPedido.VerificarDisponibilidadeEmissao(param.CodigoPedido).ThrowWhenFalse();

                Logger?.WriteInfo($"Calcular Impostos: {param.CodigoPedido}");
                // When CalcularValores is false the stored tax values are used as they are, though
                // the log line above is still written.
                if (param.CalcularValores)
                    srvCalculadoraFiscal.CalcularImpostos(param.CodigoPedido, modeloDoc).ThrowWhenFalse();

                Logger?.WriteInfo($"Gerar Info Nota Venda: {param.CodigoPedido}");
                SingleResponse<NotasVendaResp> notaResp = srvGeradorFiscal.GerarInfoNotaVenda(param, modeloDoc);
                notaResp.ThrowWhenFalse();

                Logger?.WriteInfo($"Validar Nota : {param.CodigoPedido}");
                srvGeradorFiscal.ValidarNota(notaResp.Model.Nota).ThrowWhenFalse();

                // The save response is returned as it is, so a failed save reaches the caller
                // without being logged here.
                return srvInfo.SalvarInfoNota(notaResp.Model.Nota, true);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                // ToSingleResponse<long> keeps the failing step's outcome in the return type the
                // caller expects.
                return e.Response.ToSingleResponse<long>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<long>(ex);
            }
        }
    }
}
