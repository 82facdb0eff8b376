/*
 * Order print and delivery operations, each opening its own unit of work from Logger and
 * DbSettings. Each operation either forwards the call to a service built by Factory or reads the
 * order and delivery entities directly. Each method that opens a unit disconnects it in its
 * finally block. Exceptions are logged and returned as a failed response of the method's own type
 * rather than rethrown. MarcarItensComoImpressos is the one that chains several service calls: it
 * lists the pending items, marks each one with a single retry, and then adds a notification
 * message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Utils;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Extensions;
using Newtonsoft.Json;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Ifood;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Common.Misc.Sequences;
using Consumer.Common.Db;
using ItemPedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using PedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using ComumPedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;


namespace Consumer.Services.V20.Pedidos
{
	/// <summary>
	/// Classe para a classe VendaHubService
	/// </summary>
	public partial class VendaHubService : HubService, IVendaHubService
	{
		public IExecutionResponse SolicitarImpressaoConta(int codPedido, bool confirma)
		{
			IExecutionResponse response = null;
			string transactionKey = null;
			IUnitOptions options = null;

			try
			{
				// The order service takes the yes/no code from OpcoesSN, not a bool, so true maps
				// to OpcoesSN.Sim and false to OpcoesSN.Nao.
				string codigoConfirma = confirma == true ?
					OpcoesSN.Sim : OpcoesSN.Nao;

				options = UnitUtils.Create(Logger, DbSettings);
				response = Factory.CriarPedidoService(options)
					.SolicitarImpressaoConta(codPedido, codigoConfirma);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new ExecutionResponse(ex);
			}
			finally
			{
				// A commit happens only when a transaction key is set and the response succeeded;
				// with a key set, every other outcome, including a null response, rolls back.
				if (transactionKey != null)
				{
					if (response != null && response.Success == true)
						options.Unit.CommitTransaction(transactionKey);
					else
						options.Unit.RollbackTransaction(transactionKey);
				}

				// The null-conditional call covers the case where UnitUtils.Create threw before
				// options was assigned.
				options?.Disconnect();
			}

			return response;
		}

		public ListResponse<int> ListarAguardandoImpressao()
		{
			ListResponse<int> response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				response = Factory.CriarPedidoService(options)
					.ListarAguardandoImpressao();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new ListResponse<int>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public IExecutionResponse MarcarItensComoImpressos(int codPedido,
			ItemPedidoModels.ItemPedidoImpressaoParam param)
		{
			IExecutionResponse response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				IItemPedidoService itemService = Factory.CriarItemPedidoService(options);
				IComumPedidoService comumService = Factory.CriarComumPedidoService(options);

				// A failed listing is turned into an exception by ThrowWhenFalse, so the catch
				// block returns it and no item is marked.
				var pendentes = itemService.ListarItensParaImpressao(codPedido, param);
				pendentes.ThrowWhenFalse();
				// The log line joins the listed item codes, for example "Itens para marcar:
				// 10,11,12".
				string log = $"Itens para marcar: {string.Join(",", pendentes.Model)}";
				Logger?.WriteInfo(log);

				// Each item is marked on its own. The response of one item is checked after the
				// retry, and a failure stops the loop and reaches the catch.
				foreach (var intItemPedido in pendentes.Model)
				{
					// Execução principal
					response = itemService.MarcarItemComoImpresso(intItemPedido,
						param.MarcarComoProduzidoEntregue);

					// Em caso de erro de atualização no banco, tenta novamente
					if (response.Success == false && response.Exception.IsDbUpdateException())
					{
						// The thread is blocked for 3 seconds before the single retry; failures
						// whose exception is not a database update exception are not retried.
						Task.Delay(TimeSpan.FromSeconds(3)).Wait();
						response = itemService.MarcarItemComoImpresso(intItemPedido,
							param.MarcarComoProduzidoEntregue);
					}

					// A failure here leaves the remaining items unmarked and skips the
					// notification.
					response.ThrowWhenFalse();
				}

				// The notification is written only when the flag is exactly true; its text is
				// built from param with the ImpressaoRealizada change.
				if (param.InserirMensagemNotificacao == true)
				{
					ComumPedidoModels.MensagemNotificacaoParam mensagemPedido =
						GeralExtension.CriarMensagemNotificacao(param, AlteracoesPedido.ImpressaoRealizada);

					response = comumService.CriarMensagemNotificacao(codPedido, mensagemPedido);
					response.ThrowWhenFalse();
				}

				// The per-item and notification responses are replaced by a fresh success, so an
				// empty pending list also succeeds and may still create the notification.
				response = new ExecutionResponse();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new ExecutionResponse(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public SingleResponse<bool> VerificarCaixaAbertoPedido(int codPedido)
		{
			SingleResponse<bool> response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				response = Factory.CriarPagamentoService(options)
					.VerificarCaixaAbertoPedido(codPedido);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new SingleResponse<bool>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public SingleResponse<bool> VerificarEntregaPendente(int codPedido)
		{
			SingleResponse<bool> response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// Delivery stays pending unless the order carries DATADELETE or the delivery
				// carries ENTREGUEEM.
				var entregaPendente = true;

				// The order and the delivery are both looked up by codPedido; if either is
				// missing, DBKeyNotFoundException becomes a failed response.
				PEDIDOS pedido = options.Unit.Pedido.Find(codPedido);
				if (pedido == null)
					throw new DBKeyNotFoundException(codPedido.ToString());

				DELIVERY delivery = options.Unit.Delivery.Find(codPedido);
				if (delivery == null)
					throw new DBKeyNotFoundException(codPedido.ToString());

				// For example, an order with DATADELETE null and ENTREGUEEM null yields true,
				// while ENTREGUEEM set yields false. A deleted order yields false whatever
				// ENTREGUEEM holds.
				if (pedido.DATADELETE != null)
					entregaPendente = false;
				else if (delivery.ENTREGUEEM != null)
					entregaPendente = false;

				response = new SingleResponse<bool>(entregaPendente);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new SingleResponse<bool>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public IExecutionResponse AtribuirDocumento(int codPedido, PedidoModels.DocumentoClienteParam param)
		{
			IExecutionResponse response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				response = Factory.CriarPedidoService(options).AtribuirDocumento(
					codPedido, param);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new SingleResponse<bool>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public void Dispose()
		{
			// Later calls return at once; the only effect is setting the disposed flag.
			if (disposed == true)
				return;

			disposed = true;
		}

		public async Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDeliveryAsync(double latitude, double longitude)
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// The call is awaited inside try, so faults from the async call reach the catch,
				// and the unit is disconnected only after the call completes.
				var response = await Factory.CriarIntegracaoPedidoService(options)
					.ObterLiberacaoDeliveryAsync(latitude, longitude);

				return response;
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				return new SingleResponse<LiberacaoDeliveryModel>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		public async Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDeliveryAsync(int codPedido)
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Same flow as the coordinate overload, but the release is looked up by order
				// code.
				var response = await Factory.CriarIntegracaoPedidoService(options)
					.ObterLiberacaoDeliveryAsync(codPedido);

				return response;
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				return new SingleResponse<LiberacaoDeliveryModel>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		public async Task<SingleResponse<RetornoSolicitacaoDeliveryModel>> SolicitarEntregaDeliveryAsync(int codPedido, string cotacaoId, FormaPagamentoEntrega formaPagamento)
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// cotacaoId and formaPagamento are passed through unchanged to the integration
				// service.
				var response = await Factory.CriarIntegracaoPedidoService(options)
					.SolicitarEntregaDeliveryAsync(codPedido, cotacaoId, formaPagamento);

				return response;
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				return new SingleResponse<RetornoSolicitacaoDeliveryModel>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		public async Task<SingleResponse<RastreamentoPedidoResponseModel>> ObterRastreamentoEntregaAsync(int codigoPedido)
		{
			SingleResponse<RastreamentoPedidoResponseModel> response;
			IUnitOptions options = null;
			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// Unlike the other async methods, the result is assigned here and returned after
				// the finally block has disconnected the unit.
				response = await Factory.CriarIntegracaoPedidoService(options)
					.ObterRastreamentoEntregaAsync(codigoPedido);

			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new SingleResponse<RastreamentoPedidoResponseModel>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
			return response;

		}

	}
}
