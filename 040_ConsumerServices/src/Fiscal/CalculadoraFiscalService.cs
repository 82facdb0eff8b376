/*
 * Fills the fiscal rows (ITEMPEDIDOFISCAL) of an order's items and computes their taxes.
 * PrepararItensFiscais deletes the order's fiscal rows, then CalcularValor rebuilds gross values
 * per item group. CalcularRateio spreads surcharges, discounts and tip over the items to reach net
 * values. CalcularImpostos runs that preparation, then writes ICMS for every item and PIS/COFINS
 * by document model. Recalcular reruns CalcularImpostos for an existing NFC-e and writes a log
 * entry. Inicializar must run first, since it creates the helper services and loads the tip and NF
 * settings that these methods read.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using Consumer.ServiceAbstractions.Services.Fiscal.NFComumModels;
using Consumer.Services.Geral;
using Consumer.Services.Produto;

namespace Consumer.Services.Fiscal
{
	public partial class CalculadoraFiscalService : ServiceContext
	{
		/// <summary>
		/// Tip settings loaded in Inicializar: whether the tip is an item, and the two product
		/// codes that mark tip items.
		/// </summary>
		private GorjetaViewModel configGorjeta;

		/// <summary>
		/// NF settings loaded in Inicializar; CalcularIcms reads FormaCalcIcmsDeson from them.
		/// </summary>
		private ConfigNFViewModel configNF;

		private ConfigNFCeService srvConfigNfce;

		private ConfigIcmsService srvConfigIcms;

		private ConfiguracaoService srvConfiguracao;

		private LogGeralService srvLogGeral;

		private ProdutoService srvProduto;

		private TributoService srvTributo;

		private Consumer.Services.Pedido.PedidoComumService srvPedidoPedidoComum;

		public CalculadoraFiscalService()
		{
		}

		public CalculadoraFiscalService(ILogger logger, ConsumerContext context)
			: base(logger, context)
		{
		}

		/// <summary>
		/// Every helper service shares this instance's logger and Db context, so their changes are
		/// saved by the same SaveChanges calls made here.
		/// </summary>
		public override void Inicializar()
		{
			this.srvConfigNfce = new Consumer.Services.Config.ConfigNFCeService(this.Logger, Db);
			this.srvConfigIcms = new ConfigIcmsService(this.Logger, Db);
			this.srvConfiguracao = new Consumer.Services.Config.ConfiguracaoService(this.Logger, Db);
			this.srvLogGeral = new Consumer.Services.Geral.LogGeralService(this.Logger, Db);
			this.srvProduto = new Consumer.Services.Produto.ProdutoService(Logger, Db);
			this.srvTributo = new TributoService(Logger, Db);
			this.srvPedidoPedidoComum = new Consumer.Services.Pedido.PedidoComumService(this.Logger, Db);

			this.configGorjeta = srvConfigNfce.ObterConfigGorjeta();
			this.configNF = srvConfigNfce.ObterConfigNF();
		}

		private PEDIDOS SelecionarPedido(int codigoPedido)
		{
			// Returns null when no order has that code.
			return Db.PEDIDOS.Where(r => r.CODIGO == codigoPedido).FirstOrDefault();
		}

		/// <summary>
		/// Deferred query: each enumeration hits the database again, but a tracking context hands
		/// back the same tracked entities, so edits made in one pass are seen by the next. Items
		/// without a fiscal row are excluded.
		/// </summary>
		private IQueryable<ITENSPEDIDO> SelecionarItens(int codigoPedido)
		{
			return Db.ITENSPEDIDO.Where(
					r => r.CODIGOPEDIDO == codigoPedido &&
						r.ITEMPEDIDOFISCAL != null).AsQueryable();
		}


		/// <summary>
		/// Deleting a fiscal row is how the order is recalculated from scratch. Finding no rows is
		/// a success, and a database error becomes a failed response with the innermost exception
		/// message.
		/// </summary>
		private ExecutionResponse RemoverItemPedidoFiscal(int codigoPedido)
		{
			ExecutionResponse result = null;


			try
			{
				#region Localiza os itens fiscais 

				var itens = Db.ITEMPEDIDOFISCAL.Where(r => r.ITENSPEDIDO.CODIGOPEDIDO == codigoPedido).ToList();

				// An order with no fiscal rows yet, such as on its first calculation, ends here
				// with success.
				if (itens.Count() == 0)
				{
					result = new ExecutionResponse(
					   success: true,
					   message: "Nenhum item fiscal encontrado.");

					return result;
				}

				foreach (var item in itens)
					Db.Entry(item).State = System.Data.Entity.EntityState.Deleted;

				Db.SaveChanges();

				#endregion

				result = new ExecutionResponse(
								success: true,
								message: "Itens fiscais removidos com sucesso");

			}
			catch (Exception exc)
			{
				result = new ExecutionResponse(
					success: false,
					message: "Ocorreu um erro ao excluir itens fiscais: " +
						exc.GetInnerMostExceptionMessage());
			}

			return result;
		}


		/// <summary>
		/// The order matters. Old fiscal rows are removed first. CalcularValor creates new rows
		/// with VALORBRUTO. CalcularRateio needs that VALORBRUTO to set VALORLIQUIDO. The first
		/// failure stops the chain and its response is returned.
		/// </summary>
		private IExecutionResponse PrepararItensFiscais(int codigoPedido)
		{
			IExecutionResponse result;

			try
			{
				IExecutionResponse response = this.RemoverItemPedidoFiscal(codigoPedido);
				if (!response.Success)
				{
					throw new ResponseException(response);
				}

				#region Preparar itens fiscais

				response = CalcularValor(codigoPedido);
				if (!response.Success)
				{
					throw new ResponseException(response);
				}

				#endregion
				response = CalcularRateio(codigoPedido);
				if (!response.Success)
				{
					throw new ResponseException(response);
				}
				result = new ExecutionResponse();
			}
			catch (ResponseException exc)
			{
				result = exc.Response;
			}
			catch (Exception exc)
			{
				result = new ExecutionResponse(exc);
			}

			return result;
		}

		/// <summary>
		/// ICMS messages, such as a missing tax situation, are collected but do not stop the run.
		/// The values are still saved, and the result is a failure that carries the messages in
		/// ErrorMessages.
		/// </summary>
		public IExecutionResponse CalcularImpostos(int codigoPedido, ModelosDocumentoFiscal modeloDoc)
		{
			IExecutionResponse result;
			var erros = new List<string>();

			try
			{
				#region Preparar itens fiscais

				var response = PrepararItensFiscais(codigoPedido);
				if (!response.Success)
				{
					throw new ResponseException(response);
				}

				#endregion

				#region Calcular ICMS

				var itens = SelecionarItens(codigoPedido);

				// Enumerates the query and edits the tracked fiscal rows. The PIS/COFINS pass
				// below enumerates it again and gets the same instances.
				var resultIcms = CalcularIcms(itens);
				if (resultIcms.Count > 0)
				{
					erros.AddRange(resultIcms);
				}

				#endregion

				// Models other than NFC-e, NF-e, SAT and CF-e get no PIS/COFINS values at all.
				switch (modeloDoc)
				{
					case ModelosDocumentoFiscal.NFCE:
					case ModelosDocumentoFiscal.NFE:
						this.CalcularPisCofinsNfce(itens);
						break;

					case ModelosDocumentoFiscal.SAT:
					case ModelosDocumentoFiscal.CFe:
						this.CalcularPisCofinsSat(itens);
						break;
						
					default:
						break;
				}

				// A single save persists both the ICMS and the PIS/COFINS fields changed on the
				// tracked entities.
				Db.SaveChanges();

				if (erros.Count == 0)
				{
					result = new ExecutionResponse();
				}
				else
				{
					result = new ExecutionResponse(false, "Existem validações no cálculo.")
					{
						ErrorMessages = erros,
					};
				}
			}
			catch (ResponseException exc)
			{
				Logger?.WriteResponse(exc.Response);
				result = exc.Response;
			}
			catch (Exception exc)
			{
				Logger?.WriteException(exc);
				result = new ExecutionResponse(
					false,
					"Ocorreu um erro ao calcular valores: " + exc.GetInnerMostExceptionMessage());
			}

			return result;
		}

		/// <summary>
		/// An item with a product detail (code &gt; 0) takes its product through that detail;
		/// otherwise it uses its own product link.
		/// </summary>
		private PRODUTOS SelecionarProduto(ITENSPEDIDO itempedido)
		{
			return itempedido.CODIGOPRODUTODETALHE > 0
				? itempedido.PRODUTODETALHE.PRODUTOS
				: itempedido.PRODUTOS;
		}


		#region Métodos para calcular
		/// <summary>
		/// Splits surcharges, discounts and tip over the items and writes each item's net value.
		/// Example: delivery 5, change 0, service 10 gives TOTALACRESCIMO 15. With tip-as-item off,
		/// totalAcrescimos is 15. With it on, totalAcrescimos is 5, ValorGorjetaItem is 10, and the
		/// tip items are left out of the apportionment.
		/// </summary>
		private IExecutionResponse CalcularRateio(int codigoPedido)
		{
			decimal totalAcrescimos = 0;
			decimal totalDescontos = 0;
			decimal valorGorjetaItem = 0;

			var pedido = SelecionarPedido(codigoPedido);
			var itens = SelecionarItens(codigoPedido);
			pedido.TOTALACRESCIMO = pedido.VALORENTREGA + pedido.VALORTROCO.ToDecimal(); // associa ambos - VALORENTREGA e VALORTROCO - ao campo TOTALACRESCIMO

			// Captured before TOTALSERVICO is added below, so the service amount goes to the
			// calculator either as surcharge or as tip item, never both.
			totalAcrescimos = pedido.TOTALACRESCIMO.ToDecimal();
			totalDescontos = pedido.TOTALDESCONTO.ToDecimal();

			// Counts items whose detail product is one of the two tip product codes; this count
			// checks the order against the current tip setting.
			var qtdeItensComGorjeta = itens.Where(r => r.PRODUTODETALHE.CODIGOPRODUTO == configGorjeta.CodigoProdutoGorjeta || r.PRODUTODETALHE.CODIGOPRODUTO == configGorjeta.CodigoProdutoGorjetaExcedente).Count();

			pedido.TOTALACRESCIMO += pedido.TOTALSERVICO.ToDecimal();

			// Rejects an order closed under the other tip mode. A service charge with tip items
			// while the feature is off fails here, and so does a service charge without tip items
			// while it is on.
			if (!configGorjeta.HabilitaItemGorjeta)
			{
				if (qtdeItensComGorjeta > 0 &&
					pedido.TOTALSERVICO.ToDecimal() > 0)
				{
					return new ExecutionResponse(
						false,
						"A configuração de Gorjeta como item está desabilitada, porém, o\r\n" +
						"pedido não foi finalizado com esta configuração. Por favor, realize a emissão do\r\n" +
						"cupom fiscal com a configuração de gorjeta existente no momento do fechamento.");
				}

				totalAcrescimos += pedido.TOTALSERVICO.ToDecimal();
			}
			else
			{
				if (qtdeItensComGorjeta <= 0 &&
					pedido.TOTALSERVICO.ToDecimal() > 0)
				{
					{
						return new ExecutionResponse(
							false,
							"A configuração de Gorjeta como item está habilitada, porém, o\r\n" +
							"pedido não foi finalizado com esta configuração. Por favor, realize a emissão do\r\n" +
							"cupom fiscal com a configuração de gorjeta existente no momento do fechamento.");
					}
				}

				valorGorjetaItem = pedido.TOTALSERVICO.ToDecimal();
				itens = itens.Where(r => r.PRODUTODETALHE.CODIGOPRODUTO != configGorjeta.CodigoProdutoGorjeta && r.PRODUTODETALHE.CODIGOPRODUTO != configGorjeta.CodigoProdutoGorjetaExcedente);
			}

			// Zero is stored as null on the order.
			if (pedido.TOTALACRESCIMO == 0)
				pedido.TOTALACRESCIMO = null;

			// Read untracked and sorted by VALORBRUTO, then by CODIGO, so the calculator gets a
			// fixed order for the same data. Because these entities are untracked, the results are
			// written back through a fresh tracked lookup below.
			var listaItens = itens.AsNoTracking().OrderBy(r => r.ITEMPEDIDOFISCAL.VALORBRUTO).ThenBy(r => r.CODIGO).ToList();
			var itensRateio = new List<Consumer.Services.Rateio.ItemRateio<int>>();
			Consumer.Services.Rateio.ItemRateio<int> itemRateio = null;
			foreach (var itemPedido in listaItens)
			{
				itemRateio = new Consumer.Services.Rateio.ItemRateio<int>
				{
					Id = itemPedido.CODIGO,
					ValorBruto = itemPedido.ITEMPEDIDOFISCAL.VALORBRUTO,
				};

				itensRateio.Add(itemRateio);
			}

			// ValorMinimoItem 0.01 is passed as the lowest value an item may keep. ValorBase is
			// the order's item total, and ValorFinal is the target total.
			var parametros = new Consumer.Services.Rateio.CalculadoraRateioParam<int>
			{
				Itens = itensRateio,
				ValorBase = pedido.VALORTOTALITENS.ToDecimal(),
				ValorGorjetaItem = valorGorjetaItem,
				ValorAcrescimo = totalAcrescimos,
				ValorDesconto = totalDescontos,
				ValorDescontoIcmsDeson = pedido.TOTALDESCONTOICMSDESON.ToDecimal(),
				ValorFinal = pedido.ValorFinal,
				ValorMinimoItem = 0.01M,
				ExibirItens = false,
			};

			var calculadoraRateio = new Consumer.Services.Rateio.CalculadoraRateio<int>(Logger, parametros);

			// On failure the calculator's response is returned as is, and no item is changed.
			var resultRateio = calculadoraRateio.Calcular();
			if (!resultRateio.Success)
			{
				return resultRateio;
			}

			#region Atualizar os valores da tabela de itens

			// Writes the surcharge share, discount share and net value per returned id.
			// VALORLIQUIDO replaces the gross value that CalcularValorItem had put there.
			foreach (var item in resultRateio.Model)
			{
				var itemDb = Db.ITENSPEDIDO.First(r => r.CODIGO == item.Id);
				itemDb.ITEMPEDIDOFISCAL.VALORRATEIOACRESCIMO = item.ValorRateioAcrescimo;
				itemDb.ITEMPEDIDOFISCAL.VALORRATEIODESCONTO = item.ValorRateioDesconto;
				itemDb.ITEMPEDIDOFISCAL.VALORLIQUIDO = item.ValorLiquido;
			}

			#endregion

			Db.SaveChanges();
			return new ExecutionResponse();
		}

		/// <summary>
		/// A product without a tax situation adds a message naming the product, yet its ICMS is
		/// still computed and copied. The returned list is empty when all products have one.
		/// </summary>
		private List<string> CalcularIcms(IEnumerable<ITENSPEDIDO> itens)
		{
			var validacoes = new List<string>();
			NFeItemIcms respicms = null;
			PRODUTOS produto = null;

			foreach (var item in itens)
			{
				produto = SelecionarProduto(item);

				var infoIcms = this.srvTributo.SelecionarInfoIcms(produto.CODIGO);

				if (string.IsNullOrEmpty(infoIcms.SituacaoTributaria_N12))
				{
					validacoes.Add("O produto " + produto.NOME + " não possui situação tributária!");
				}

				// The base is the item's apportioned net value. The relief setting comes from
				// configNF, and the order's own flag says whether relief lowers the NF total.
				respicms = CalculadoraImpostos.CalcularIcms(infoIcms,
								item.ITEMPEDIDOFISCAL.VALORLIQUIDO,
								this.configNF.FormaCalcIcmsDeson, 
								item.PEDIDOS.ICMSDESONDIMINUIVALORNF);

				CopiarPara(respicms, item.ITEMPEDIDOFISCAL);
			}

			return validacoes;
		}

		/// <summary>
		/// Copies every field of the ICMS result onto the fiscal row, one to one, overwriting
		/// earlier values including nulls.
		/// </summary>
		private void CopiarPara(NFeItemIcms respicms, ITEMPEDIDOFISCAL ITEMPEDIDOFISCAL)
		{
			ITEMPEDIDOFISCAL.ICMSSITTRIBUTARIA = respicms.N12_CST;
			ITEMPEDIDOFISCAL.ICMSMODBASECALC = respicms.N13_modBC;
			ITEMPEDIDOFISCAL.ICMSPERCREDUCBASECALC = respicms.N14_pRedBC;
			ITEMPEDIDOFISCAL.ICMSVALBASECALC = respicms.N15_vBC;
			ITEMPEDIDOFISCAL.ICMSPERC = respicms.N16_pICMS;
			ITEMPEDIDOFISCAL.ICMSVAL = respicms.N17_vICMS;
			ITEMPEDIDOFISCAL.ICMSPERCFCP = respicms.N17b_pFCP;
			ITEMPEDIDOFISCAL.ICMSVALFCP = respicms.N17c_vFCP;
			ITEMPEDIDOFISCAL.ICMSSTMODBASECALC = respicms.N18_modBCST;
			ITEMPEDIDOFISCAL.ICMSSTPERCMVA = respicms.N19_pMVAST;
			ITEMPEDIDOFISCAL.ICMSSTPERCREDUBC = respicms.N20_pRedBCST;
			ITEMPEDIDOFISCAL.ICMSSTVALBC = respicms.N21_vBCST;
			ITEMPEDIDOFISCAL.ICMSSTPERC = respicms.N22_pICMSST;
			ITEMPEDIDOFISCAL.ICMSSTVAL = respicms.N23_vICMSST;
			ITEMPEDIDOFISCAL.ICMSSTPERCFCP = respicms.N23b_pFCPST;
			ITEMPEDIDOFISCAL.ICMSSTVALFCP = respicms.N23d_vFCPST;
			ITEMPEDIDOFISCAL.ICMSSTRETVALBC = respicms.N26_vBCSTRet;
			ITEMPEDIDOFISCAL.ICMSSTALIQSUPCONSUMIDOR = respicms.N26a_pST;
			ITEMPEDIDOFISCAL.ICMSSTVALPROPRIOSUB = respicms.N26b_vICMSSubstituto;
			ITEMPEDIDOFISCAL.ICMSSTRETVAL = respicms.N27_vICMSSTRet;
			ITEMPEDIDOFISCAL.ICMSSTRETVALBCFCP = respicms.N27a_vBCFCPSTRet;
			ITEMPEDIDOFISCAL.ICMSSTRETPERCFCP = respicms.N27b_pFCPSTRet;
			ITEMPEDIDOFISCAL.ICMSSTRETVALFCP = respicms.N27d_vFCPSTRet;
			ITEMPEDIDOFISCAL.ICMSDESONERADOMOTIVO = respicms.N28_motDesICMS;
			ITEMPEDIDOFISCAL.ICMSDESONERADOVAL = respicms.N28a_vICMSDeson;
			ITEMPEDIDOFISCAL.ICMSDESONVALDESCNF = respicms.N28_vICMSDesonDescNF;
			ITEMPEDIDOFISCAL.ICMSSNPERCCREDITO = respicms.N29_pCredSN;
			ITEMPEDIDOFISCAL.ICMSSNVALCREDITO = respicms.N30_vCredICMSSN;
			ITEMPEDIDOFISCAL.ICMSEFETPERCREDUBC = respicms.N34_pRedBCEfet;
			ITEMPEDIDOFISCAL.ICMSEFETVALBC = respicms.N35_vBCEfet;
			ITEMPEDIDOFISCAL.ICMSEFETPERC = respicms.N36_pICMSEfet;
			ITEMPEDIDOFISCAL.ICMSEFETVAL = respicms.N37_vICMSEfet;
		}

		/// <summary>
		/// PIS and COFINS for NFC-e and NF-e. A product without a CST falls back to "07". All value
		/// fields are cleared first, so only the fields of the chosen branch end up filled.
		/// </summary>
		private void CalcularPisCofinsNfce(IEnumerable<ITENSPEDIDO> itens)
		{
			PRODUTOS produto = null;

			foreach (var item in itens)
			{
				var calcPis = 0M;
				var baseCalcPis = 0M;
				var aliquotaPis = 0M;
				var calcCofins = 0M;
				var baseCalcCofins = 0M;
				var aliquotaCofins = 0M;

				produto = SelecionarProduto(item);

				var cstPis = "07";
				if (!string.IsNullOrEmpty(produto.SITUACAOTRIBUTARIAPIS))
				{
					cstPis = produto.SITUACAOTRIBUTARIAPIS;
				}
				item.ITEMPEDIDOFISCAL.PISSITTRIBUTARIA = cstPis;
				item.ITEMPEDIDOFISCAL.PISVALBASECALC = null;
				item.ITEMPEDIDOFISCAL.PISPERC = null;
				item.ITEMPEDIDOFISCAL.PISQTDBASECALC = null;
				item.ITEMPEDIDOFISCAL.PISVALALIQ = null;
				item.ITEMPEDIDOFISCAL.PISVAL = null;

				// Percent basis: net value truncated to 2 places, times rate/100, truncated to 2.
				// Example: base 33.33 at 1.65 gives 0.549945, stored as 0.54.
				if (cstPis == "01" || cstPis == "02")
				{
					baseCalcPis = item.ITEMPEDIDOFISCAL.VALORLIQUIDO.Truncar(2);
					aliquotaPis = produto.ALIQUOTAPIS.ToDecimal().Truncar(2);
					calcPis = (baseCalcPis * (aliquotaPis / 100)).Truncar(2);
					item.ITEMPEDIDOFISCAL.PISVALBASECALC = baseCalcPis;
					item.ITEMPEDIDOFISCAL.PISPERC = aliquotaPis;
					item.ITEMPEDIDOFISCAL.PISVAL = calcPis;
				}
				else if (cstPis == "03")
				{
					baseCalcPis = item.ITEMPEDIDOFISCAL.QUANTIDADE.Truncar(4);
					aliquotaPis = produto.ALIQUOTAPIS.ToDecimal().Truncar(4);
					calcPis = (baseCalcPis * aliquotaPis).Truncar(2);
					item.ITEMPEDIDOFISCAL.PISQTDBASECALC = baseCalcPis;
					item.ITEMPEDIDOFISCAL.PISVALALIQ = aliquotaPis;
					item.ITEMPEDIDOFISCAL.PISVAL = calcPis;
				}
				else if (cstPis == "49" || cstPis == "99")
				{
					if (produto.TIPOALIQUOTAPIS == "P")
					{
						baseCalcPis = item.ITEMPEDIDOFISCAL.VALORLIQUIDO.Truncar(2);
						aliquotaPis = produto.ALIQUOTAPIS.ToDecimal().Truncar(2);
						calcPis = (baseCalcPis * (aliquotaPis / 100)).Truncar(2);
						item.ITEMPEDIDOFISCAL.PISVALBASECALC = baseCalcPis;
						item.ITEMPEDIDOFISCAL.PISPERC = aliquotaPis;
					}
					else if (produto.TIPOALIQUOTAPIS == "V")
					{
						baseCalcPis = item.ITEMPEDIDOFISCAL.QUANTIDADE.Truncar(4);
						aliquotaPis = produto.ALIQUOTAPIS.ToDecimal().Truncar(4);
						calcPis = (baseCalcPis * aliquotaPis).Truncar(2);
						item.ITEMPEDIDOFISCAL.PISQTDBASECALC = baseCalcPis;
						item.ITEMPEDIDOFISCAL.PISVALALIQ = aliquotaPis;
					}
					item.ITEMPEDIDOFISCAL.PISVAL = calcPis;
				}

				// COFINS follows the same CST rules and arithmetic as the PIS block above, using
				// the COFINS fields of the product.
				var cstCofins = "07";
				if (!string.IsNullOrEmpty(produto.SITUACAOTRIBUTARIACOFINS))
				{
					cstCofins = produto.SITUACAOTRIBUTARIACOFINS;
				}
				item.ITEMPEDIDOFISCAL.COFINSSITTRIBUTARIA = cstCofins;
				item.ITEMPEDIDOFISCAL.COFINSVALBASECALC = null;
				item.ITEMPEDIDOFISCAL.COFINSPERC = null;
				item.ITEMPEDIDOFISCAL.COFINSQTDBASECALC = null;
				item.ITEMPEDIDOFISCAL.COFINSVALALIQ = null;
				item.ITEMPEDIDOFISCAL.COFINSVAL = null;

				if (cstCofins == "01" || cstCofins == "02")
				{
					baseCalcCofins = item.ITEMPEDIDOFISCAL.VALORLIQUIDO.Truncar(2);
					aliquotaCofins = produto.ALIQUOTACOFINS.ToDecimal().Truncar(2);
					calcCofins = (baseCalcCofins * (aliquotaCofins / 100)).Truncar(2);
					item.ITEMPEDIDOFISCAL.COFINSVALBASECALC = baseCalcCofins;
					item.ITEMPEDIDOFISCAL.COFINSPERC = aliquotaCofins;
					item.ITEMPEDIDOFISCAL.COFINSVAL = calcCofins;
				}
				else if (cstCofins == "03")
				{
					baseCalcCofins = item.ITEMPEDIDOFISCAL.QUANTIDADE.Truncar(4);
					aliquotaCofins = produto.ALIQUOTACOFINS.ToDecimal().Truncar(4);
					calcCofins = (baseCalcCofins * aliquotaCofins).Truncar(2);
					item.ITEMPEDIDOFISCAL.COFINSQTDBASECALC = baseCalcCofins;
					item.ITEMPEDIDOFISCAL.COFINSVALALIQ = aliquotaCofins;
					item.ITEMPEDIDOFISCAL.COFINSVAL = calcCofins;
				}
				else if (cstCofins == "49" || cstCofins == "99")
				{
					if (produto.TIPOALIQUOTACOFINS == "P")
					{
						baseCalcCofins = item.ITEMPEDIDOFISCAL.VALORLIQUIDO.Truncar(2);
						aliquotaCofins = produto.ALIQUOTACOFINS.ToDecimal().Truncar(2);
						calcCofins = (baseCalcCofins * (aliquotaCofins / 100)).Truncar(2);
						item.ITEMPEDIDOFISCAL.COFINSVALBASECALC = baseCalcCofins;
						item.ITEMPEDIDOFISCAL.COFINSPERC = aliquotaCofins;
					}
					else if (produto.TIPOALIQUOTACOFINS == "V")
					{
						baseCalcCofins = item.ITEMPEDIDOFISCAL.QUANTIDADE.Truncar(4);
						aliquotaCofins = produto.ALIQUOTACOFINS.ToDecimal().Truncar(4);
						calcCofins = (baseCalcCofins * aliquotaCofins).Truncar(2);
						item.ITEMPEDIDOFISCAL.COFINSQTDBASECALC = baseCalcCofins;
						item.ITEMPEDIDOFISCAL.COFINSVALALIQ = aliquotaCofins;
					}
					item.ITEMPEDIDOFISCAL.COFINSVAL = calcCofins;
				}
			}
		}

		/// <summary>
		/// PIS and COFINS for SAT and CF-e. The math matches CalcularPisCofinsNfce, but "05" joins
		/// the percent group, and only "99" picks by rate type. "49" here only records the CST, and
		/// its value fields stay null.
		/// </summary>
		private void CalcularPisCofinsSat(IEnumerable<ITENSPEDIDO> itens)
		{
			PRODUTOS produto = null;

			foreach (var item in itens)
			{
				var calcPis = 0M;
				var baseCalcPis = 0M;
				var aliquotaPis = 0M;
				var calcCofins = 0M;
				var baseCalcCofins = 0M;
				var aliquotaCofins = 0M;

				produto = SelecionarProduto(item);

				var cstPis = "07";
				if (!string.IsNullOrEmpty(produto.SITUACAOTRIBUTARIAPIS))
				{
					cstPis = produto.SITUACAOTRIBUTARIAPIS;
				}
				item.ITEMPEDIDOFISCAL.PISSITTRIBUTARIA = cstPis;
				item.ITEMPEDIDOFISCAL.PISVALBASECALC = null;
				item.ITEMPEDIDOFISCAL.PISPERC = null;
				item.ITEMPEDIDOFISCAL.PISQTDBASECALC = null;
				item.ITEMPEDIDOFISCAL.PISVALALIQ = null;
				item.ITEMPEDIDOFISCAL.PISVAL = null;

				// Percent group: "01", "02" and "05" use the net value truncated to 2 places times
				// rate/100.
				if (cstPis == "01" || cstPis == "02" || cstPis == "05")
				{
					baseCalcPis = item.ITEMPEDIDOFISCAL.VALORLIQUIDO.Truncar(2);
					aliquotaPis = produto.ALIQUOTAPIS.ToDecimal().Truncar(2);
					calcPis = (baseCalcPis * (aliquotaPis / 100)).Truncar(2);
					item.ITEMPEDIDOFISCAL.PISVALBASECALC = baseCalcPis;
					item.ITEMPEDIDOFISCAL.PISPERC = aliquotaPis;
					item.ITEMPEDIDOFISCAL.PISVAL = calcPis;
				}
				else if (cstPis == "03")
				{
					baseCalcPis = item.ITEMPEDIDOFISCAL.QUANTIDADE.Truncar(4);
					aliquotaPis = produto.ALIQUOTAPIS.ToDecimal().Truncar(4);
					calcPis = (baseCalcPis * aliquotaPis).Truncar(2);
					item.ITEMPEDIDOFISCAL.PISQTDBASECALC = baseCalcPis;
					item.ITEMPEDIDOFISCAL.PISVALALIQ = aliquotaPis;
					item.ITEMPEDIDOFISCAL.PISVAL = calcPis;
				}
				else if (cstPis == "99")
				{
					if (produto.TIPOALIQUOTAPIS == "P")
					{
						baseCalcPis = item.ITEMPEDIDOFISCAL.VALORLIQUIDO.Truncar(2);
						aliquotaPis = produto.ALIQUOTAPIS.ToDecimal().Truncar(2);
						calcPis = (baseCalcPis * (aliquotaPis / 100)).Truncar(2);
						item.ITEMPEDIDOFISCAL.PISVALBASECALC = baseCalcPis;
						item.ITEMPEDIDOFISCAL.PISPERC = aliquotaPis;
					}
					else if (produto.TIPOALIQUOTAPIS == "V")
					{
						// Here the "V" type uses the quantity and a per-unit rate, as in the "03"
						// branch.
						baseCalcPis = item.ITEMPEDIDOFISCAL.QUANTIDADE.Truncar(4);
						aliquotaPis = produto.ALIQUOTAPIS.ToDecimal().Truncar(4);
						calcPis = (baseCalcPis * aliquotaPis).Truncar(2);
						item.ITEMPEDIDOFISCAL.PISQTDBASECALC = baseCalcPis;
						item.ITEMPEDIDOFISCAL.PISVALALIQ = aliquotaPis;
					}
					item.ITEMPEDIDOFISCAL.PISVAL = calcPis;
				}

				var cstCofins = "07";
				if (!string.IsNullOrEmpty(produto.SITUACAOTRIBUTARIACOFINS))
				{
					cstCofins = produto.SITUACAOTRIBUTARIACOFINS;
				}
				item.ITEMPEDIDOFISCAL.COFINSSITTRIBUTARIA = cstCofins;
				item.ITEMPEDIDOFISCAL.COFINSVALBASECALC = null;
				item.ITEMPEDIDOFISCAL.COFINSPERC = null;
				item.ITEMPEDIDOFISCAL.COFINSQTDBASECALC = null;
				item.ITEMPEDIDOFISCAL.COFINSVALALIQ = null;
				item.ITEMPEDIDOFISCAL.COFINSVAL = null;

				// COFINS mirrors the PIS grouping above, including "05" in the percent group and
				// only "99" choosing by rate type.
				if (cstCofins == "01" || cstCofins == "02" || cstCofins == "05")
				{
					baseCalcCofins = item.ITEMPEDIDOFISCAL.VALORLIQUIDO.Truncar(2);
					aliquotaCofins = produto.ALIQUOTACOFINS.ToDecimal().Truncar(2);
					calcCofins = (baseCalcCofins * (aliquotaCofins / 100)).Truncar(2);
					item.ITEMPEDIDOFISCAL.COFINSVALBASECALC = baseCalcCofins;
					item.ITEMPEDIDOFISCAL.COFINSPERC = aliquotaCofins;
					item.ITEMPEDIDOFISCAL.COFINSVAL = calcCofins;
				}
				else if (cstCofins == "03")
				{
					baseCalcCofins = item.ITEMPEDIDOFISCAL.QUANTIDADE.Truncar(4);
					aliquotaCofins = produto.ALIQUOTACOFINS.ToDecimal().Truncar(4);
					calcCofins = (baseCalcCofins * aliquotaCofins).Truncar(2);
					item.ITEMPEDIDOFISCAL.COFINSQTDBASECALC = baseCalcCofins;
					item.ITEMPEDIDOFISCAL.COFINSVALALIQ = aliquotaCofins;
					item.ITEMPEDIDOFISCAL.COFINSVAL = calcCofins;
				}
				else if (cstCofins == "99")
				{
					if (produto.TIPOALIQUOTACOFINS == "P")
					{
						baseCalcCofins = item.ITEMPEDIDOFISCAL.VALORLIQUIDO.Truncar(2);
						aliquotaCofins = produto.ALIQUOTACOFINS.ToDecimal().Truncar(2);
						calcCofins = (baseCalcCofins * (aliquotaCofins / 100)).Truncar(2);
						item.ITEMPEDIDOFISCAL.COFINSVALBASECALC = baseCalcCofins;
						item.ITEMPEDIDOFISCAL.COFINSPERC = aliquotaCofins;
					}
					else if (produto.TIPOALIQUOTACOFINS == "V")
					{
						baseCalcCofins = item.ITEMPEDIDOFISCAL.QUANTIDADE.Truncar(4);
						aliquotaCofins = produto.ALIQUOTACOFINS.ToDecimal().Truncar(4);
						calcCofins = (baseCalcCofins * aliquotaCofins).Truncar(2);
						item.ITEMPEDIDOFISCAL.COFINSQTDBASECALC = baseCalcCofins;
						item.ITEMPEDIDOFISCAL.COFINSVALALIQ = aliquotaCofins;
					}
					item.ITEMPEDIDOFISCAL.COFINSVAL = calcCofins;
				}
			}
		}

		/// <summary>
		/// Adds up the ICMS base of every item that has a fiscal row. The nullable sum is converted
		/// with ToDecimal.
		/// </summary>
		public decimal SomarBaseCalculoIcms(int codigoPedido)
		{
			return this.SelecionarItens(codigoPedido).Sum(r => r.ITEMPEDIDOFISCAL.ICMSVALBASECALC).ToDecimal();
		}

		#endregion


		#region Métodos para calcular valores

		/// <summary>
		/// Creates or refreshes an item's fiscal row with quantity, gross value and unit price.
		/// VALORLIQUIDO starts equal to the gross value until CalcularRateio replaces it.
		/// </summary>
		private void CalcularValorItem(ElementoItemPedidoViewModel elto, decimal? acrescimosDiversos)
		{
			decimal quantidade = 0;
			decimal valorTotal = 0;
			decimal valorUnitario = 0;

			ITENSPEDIDO item = Db.ITENSPEDIDO.Where(r => r.CODIGO == elto.CodigoItemPedido).FirstOrDefault();

			quantidade = item.QUANTIDADE.GetValueOrDefault().Truncar(4);
			// Example: total with complements 12.345 plus a share of 1.00 gives 13.34 after
			// truncation to 2 places.
			valorTotal = (item.ValorTotalComComplementos + acrescimosDiversos.ToDecimal()).Truncar(2);

			// For a per-kg product whose total is unchanged, the stored unit price is kept.
			// Otherwise the unit price is total / quantity truncated to 4 places, e.g. 10.00 / 3 =
			// 3.3333.
			if (item.ValorTotal == valorTotal && SelecionarProduto(item).ITEMPORKG == "S")
				valorUnitario = item.VALORUNITARIO.ToDecimal();
			else
				valorUnitario = (valorTotal / quantidade).Truncar(4);

			// A new fiscal row shares the item's CODIGO as its key and is added to the context, to
			// be saved with the batch.
			if (item.ITEMPEDIDOFISCAL == null)
			{
				item.ITEMPEDIDOFISCAL = new ITEMPEDIDOFISCAL
				{
					CODIGO = item.CODIGO
				};

				Db.ITEMPEDIDOFISCAL.Add(item.ITEMPEDIDOFISCAL);
			}

			item.ITEMPEDIDOFISCAL.QUANTIDADE = quantidade;
			item.ITEMPEDIDOFISCAL.VALORBRUTO = valorTotal;
			item.ITEMPEDIDOFISCAL.VALORUNITARIO = valorUnitario;
			item.ITEMPEDIDOFISCAL.VALORLIQUIDO = valorTotal;
		}

		/// <summary>
		/// Splits totalAcrescimos evenly over the children, truncated to 2 places, and the last
		/// child takes the remainder. Example: 10.00 over 3 gives 3.33, 3.33 and 3.34, so the parts
		/// sum back exactly.
		/// </summary>
		private void CalcularValorFilhos(List<ElementoItemPedidoViewModel> eltos, decimal? totalAcrescimos)
		{
			int j = 0;
			int qtdeFilhos = 1;
			decimal acrescimoJaCalculado = 0;
			decimal acrescimo = 0;

			// An empty list keeps the divisor at 1, so the split never divides by zero.
			if (eltos.Count > 0)
				qtdeFilhos = eltos.Count;

			acrescimo = (totalAcrescimos.ToDecimal() / qtdeFilhos).Truncar(2);

			foreach (var item in eltos)
			{
				j++;
				if (j == qtdeFilhos)
				{
					acrescimo = totalAcrescimos.ToDecimal() - acrescimoJaCalculado;
				}

				CalcularValorItem(item, acrescimo);

				acrescimoJaCalculado += acrescimo;
			}
		}

		/// <summary>
		/// Walks the order's item groups. A parent that issues on the invoice gets its own fiscal
		/// row. A parent that does not passes its full value with complements to its children as a
		/// surcharge. Every row change is saved once at the end.
		/// </summary>
		private ExecutionResponse CalcularValor(int codigoPedido)
		{
			ExecutionResponse response = null;

			var totalAcrescimo = default(decimal?);

			try
			{
				var itens = srvPedidoPedidoComum.SelecionarGrupamentoItens(codigoPedido);

				foreach (var item in itens)
				{
					// Reset for each group, so a parent that issues gives its children no
					// surcharge (null).
					totalAcrescimo = null;

					if (item.Elemento.EmiteNotaFiscal == true)
					{
						CalcularValorItem(item.Elemento, null);
					}
					else
					{
						var itemPedido = Db.ITENSPEDIDO.Where(r => r.CODIGO == item.Elemento.CodigoItemPedido).FirstOrDefault();
						if (itemPedido != null)
						{
							totalAcrescimo = itemPedido.ValorTotalComComplementos;
						}
					}

					// Children get fiscal rows only when the group says to consider them; the
					// surcharge passed is null or the parent's total from above.
					if (item.Elemento.ConsideraFilhos)
					{
						// calcular valores dos filhos (complementos)
						CalcularValorFilhos(item.Filhos, totalAcrescimo);
					}
				}

				Db.SaveChanges();

				response = new ExecutionResponse();
			}
			catch (Exception exc)
			{
				response = new ExecutionResponse(
					false,
					exc.GetInnerMostExceptionMessage());
			}

			return response;
		}
		#endregion

		/// <summary>
		/// Finds the NFC-e, reruns CalcularImpostos for its order, and then writes a log entry
		/// whether or not the recalculation succeeded. A failed log replaces the result; otherwise
		/// the recalculation's own response, which may be a failure, is returned.
		/// </summary>
		public IExecutionResponse Recalcular(long codigoNfce, int? codigoUsuario, ModelosDocumentoFiscal modeloDoc)
		{
			IExecutionResponse result = null;
			var sbMensagem = new StringBuilder();

			try
			{
				var nfce = Db.NFCE.Where(r => r.CODIGO == codigoNfce).FirstOrDefault();
				if (nfce == null)
				{
					// An unknown NFC-e code returns a failure before any calculation or log entry.
					result = new ExecutionResponse(false, string.Format("NFC-e {0} não localizada!", codigoNfce));
					return result;
				}

				#region Calcular nota

				result = this.CalcularImpostos(nfce.PEDIDO, modeloDoc);

				#endregion

				#region Gerar log

				sbMensagem.Append(string.Format("Rotina de recálculo do Pedido {0} para reenvio da NFC-e nro {1}, série {2}.",
					nfce.PEDIDO, nfce.NUMERO, nfce.SERIE));
				var logGeralResp = this.srvLogGeral.Salvar("Pedido", nfce.PEDIDO, sbMensagem.ToString(), codigoUsuario);
				if (!logGeralResp.Success)
				{
					result = logGeralResp;
					return result;
				}
				#endregion
			}
			catch (Exception exc)
			{
				Logger?.WriteException(exc);

				result = new ExecutionResponse(false,
					"Erro ao recalcular nota: " + exc.GetInnerMostExceptionMessage());
			}

			return result;
		}
	}
}
