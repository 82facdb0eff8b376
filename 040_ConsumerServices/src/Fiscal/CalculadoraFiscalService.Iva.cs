/*
 * Works out the IVA for an order and stores it. CalcularIva first checks that the order has items
 * without DATADELETE. It then rebuilds the fiscal item rows through PrepararItensFiscais, which
 * the other part of this class defines. CalcularIvaItens writes each item's IVA percent and value
 * from the configured rate and sums them, and AtualizarIvaPedido stores that sum on the order. A
 * failing step is rethrown as ResponseException and its response is returned unchanged; any other
 * exception is logged and wrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Consumer.Data.Entities;
using Consumer.Services.Config;
using Consumer.Services.Infra.Configuracao.API;

namespace Consumer.Services.Fiscal
{
	public partial class CalculadoraFiscalService : ServiceContext
	{
		/// <summary>
		/// Expects items whose ITEMPEDIDOFISCAL is already filled and has its VALORLIQUIDO from the
		/// apportionment. If the IVA settings cannot be read, it returns their failure converted to
		/// this response type, and no item is touched.
		/// </summary>
		private SingleResponse<CalculoIvaItensInfo> CalcularIvaItens(IEnumerable<ITENSPEDIDO> itens)
		{
			var result = new CalculoIvaItensInfo();

			#region Buscar configurações de IVA

			var configuracoesIvaResponse = srvConfiguracao.ObterConfiguracoesIva();
			if (!configuracoesIvaResponse.Success)
			{
				return configuracoesIvaResponse.ToSingleResponse<CalculoIvaItensInfo>();
			}

			var configuracoesIva = configuracoesIvaResponse.Model;

			#endregion

			#region Calcular valor IVA

			// Each item is taxed on its own net value after apportionment. ValorTotal is the plain
			// sum of the per-item values, so it matches what is stored on the items.
			foreach (var itemPedido in itens)
			{
				var valorIva = CalculadoraImpostos.CalcularIva(
					itemPedido.ITEMPEDIDOFISCAL.VALORLIQUIDO,
					configuracoesIva.Percentual);

				itemPedido.ITEMPEDIDOFISCAL.IVAPERCENCUAL = valorIva.Percentual;
				itemPedido.ITEMPEDIDOFISCAL.IVAVALOR = valorIva.ValorIva;

				result.ValorTotal += valorIva.ValorIva;
			}

			// One save covers the IVA fields of every item in the loop.
			Db.SaveChanges();

			#endregion

			return new SingleResponse<CalculoIvaItensInfo>(result);
		}

		/// <summary>
		/// Overwrites VALORIVA with the total from CalcularIvaItens and always reports success.
		/// </summary>
		private IExecutionResponse AtualizarIvaPedido(int codigoPedido, CalculoIvaItensInfo info)
		{
			var pedido = SelecionarPedido(codigoPedido);

			pedido.VALORIVA = info.ValorTotal;
			Db.SaveChanges();

			return new ExecutionResponse();
		}

		public IExecutionResponse CalcularIva(int codigoPedido)
		{
			IExecutionResponse result;

			try
			{
				#region Validações do pedido

				// An order with no live items counts as success with a message, so the caller does
				// not treat it as an error.
				var existeItens = Db.ITENSPEDIDO.Where(r => r.CODIGOPEDIDO == codigoPedido && r.DATADELETE == null)
					.Count() > 0;
				if (!existeItens)
				{
					result = new ExecutionResponse(
						true,
						"Não existem itens para o cálculo.");

					return result;
				}

				#endregion

				#region Preparar itens fiscais

				// Deletes and recreates the fiscal rows, computing gross values and apportionment,
				// so the IVA below uses fresh net values.
				var response = PrepararItensFiscais(codigoPedido);
				if (!response.Success)
				{
					throw new ResponseException(response);
				}

				#endregion

				#region Calcular valor de IVA

				var itens = SelecionarItens(codigoPedido);
				var responseCalcularIva = CalcularIvaItens(itens);
				if (!responseCalcularIva.Success)
				{
					throw new ResponseException(responseCalcularIva);
				}

				#endregion

				#region Atualizar pedido

				response = AtualizarIvaPedido(codigoPedido, responseCalcularIva.Model);
				if (!response.Success)
				{
					throw new ResponseException(response);
				}

				#endregion

				result = new ExecutionResponse();
			}
			catch (ResponseException exc)
			{
				result = exc.Response;
			}
			catch (Exception exc)
			{
				// The logger may be absent, so logging is skipped when it is null, but a failure
				// response is still built.
				Logger?.WriteError(
					exc,
					CalculadoraFiscalServiceRes.ErroCalcularValorIva);

				result = new ExecutionResponse(
					exc,
					CalculadoraFiscalServiceRes.ErroCalcularValorIva);
			}

			return result;
		}
	}
}
