/*
 * Reassigns the collaborator on an order and, if that changed anything and the smart-delivery
 * config is active, also updates the collaborator group. A failed response from either step is
 * thrown and returned as the result.
 */
using System;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Services.Infra;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Services.V20.Pedidos {
	public partial class PedidoService {

		#region Alteração referente a módulo sub mesa
		/// <summary>
		/// Alterar o Colaborador no Pedido.
		/// </summary>
		public IExecutionResponse AlterarColaborador( int codPedido, AtualizacaoColaboradorParam param ) {
			try {
				var response = AtualizarColaboradorInterno( codPedido, param );
				response.ThrowWhenFalse();

				string resultado;
				// Model reports whether the collaborator update changed the order, and the group
				// update runs only in that case.
				if (response.Model) {
					var smartDeliveryConfig = ConfiguracaoFlyweight.GetSmartDeliveryConfig();
					if (smartDeliveryConfig.Ativo) {
						AtualizarColaboradorGrupoInterno( codPedido, param ).ThrowWhenFalse();
					}
					resultado = string.Format( PedidoServiceRes.PedidoAtribuidoParaEntregador, codPedido, param.CodigoColaborador );
				} else {
					resultado = PedidoServiceRes.NenhumaAtualizacaoFoiRealizada;
				}

				// The result is successful even when nothing changed; only the message differs.
				return new ExecutionResponse( true, resultado );

			} catch (ResponseException ex) {
				if (Logger != null) {
					Logger.WriteResponse( ex.Response );
				}
				return ex.Response;

			} catch (Exception ex) {
				if (Logger != null) {
					Logger.WriteException( ex );
				}
				return new ExecutionResponse( ex );
			}
		}

		#endregion

	}
}
