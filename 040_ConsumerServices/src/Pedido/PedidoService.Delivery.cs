/*
 * Queues a driver change for an order, but only when the driver-app configuration is active. The
 * driver is first validated through srvContato, and only a successful validation reports a
 * PedidoMudanca to srvFila. A null driver code becomes a failed response. Every failure is logged
 * as info at the end and returned. When the app is inactive, the method just returns a new
 * ExecutionResponse and does nothing else.
 */
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using Consumer.Services.Infra.Configuracao.API;
using Consumer.Services.FilaMensagem;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Pedido
{
    public partial class PedidoService
    {

        private ExecutionResponse GerenciarMudancaEntregadorApp(int codigoPedido, int? codigoEntregador)
        {
            ExecutionResponse response;
            var configEntregador = srvConfiguracao.ObterConfiguracoesAppEntregador();
            if (configEntregador.Model?.Ativo ?? false)
            {
                if (codigoEntregador != null)
                {
                    var mensagem = " " + string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoXInfo, codigoPedido, Consumer.Resources.Services.PedidoServiceRes.NaoHaveraInclusaoFilaSincronizacao);

                    // The validation response becomes the method's result, so the caller sees why
                    // the change was not queued.
                    response = srvContato.ValidarEntregador(codigoEntregador.Value, mensagem);
                    if (response.Success)
                        srvFila.ReportarMudancaEntregador(new PedidoMudanca(codigoPedido));
                }
                else
                {
                    string mensagem = string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoXCodigoEntregadorNulo, codigoPedido, Consumer.Resources.Services.PedidoServiceRes.NaoHaveraInclusaoFilaSincronizacao);
                    Logger?.WriteInfo(mensagem);
                    response = new ExecutionResponse(false, mensagem);
                }
            }
            else
            {
                response = new ExecutionResponse();
            }

            // Failures from both the validation branch and the null-driver branch are logged here
            // through ErrorMessage.
            if (!response.Success)
            {
                Logger?.WriteInfo(response.ErrorMessage);
            }
            return response;
        }
    }
}
