/*
 * Holds the internal helpers behind the order operations: loading an order, checking a table or
 * tab number against open orders, converting between a percentage and an amount, and totalling
 * items into calculation bases. Each lookup catches DbUpdateException, logs it, passes it to
 * HandleFbException, waits 1500 ms and retries once. The retry is outside the try, so a second
 * failure goes up to the public method's catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Entity.Infrastructure;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects;
using Consumer.Common.Db;
using Consumer.Common.Filters.Extensions;
using Consumer.Providers.Application;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.Extensions;
using Consumer.Services.Infra.Filters.Pedidos;
using Consumer.Services.Pedido;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Data.Command.Patterns;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Repositories.Models;
using Consumer.ServiceAbstractions.Services.Produtos;
using System.ComponentModel.DataAnnotations;
using Consumer.Providers.Application.Models;
using Consumer.CommonObjects.Responses;

namespace Consumer.Services.V20.Pedidos {
	public partial class PedidoService {

		/// <summary>
		/// Raises RuleValidationException with the formatted not-found message when no order has
		/// this code.
		/// </summary>
		private PEDIDOS SelecionarValidacaoInternal( int codPedido ) {

			PEDIDOS pedido;
			try {
				pedido = Options.Unit.Pedido.Find( codPedido );
			} catch (DbUpdateException ex) {
				if (Logger != null) {
					Logger.WriteException( ex );
				}
				this.HandleFbException( SrvFactory.OrigemOperacao, ex );

				// Wait blocks the calling thread for the delay before the single retry.
				Task.Delay( 1500 ).Wait();
				pedido = Options.Unit.Pedido.Find( codPedido );
			}

			if (pedido == null) {
				throw new RuleValidationException( string.Format( PadraoRes.NaoLocalizado, codPedido ) );
			}
			return pedido;
		}

		/// <summary>
		/// manterVinculo goes into EFSelectOptions for both the first attempt and the retry. A
		/// missing order raises DBKeyNotFoundException with the code as text.
		/// </summary>
		private PEDIDOS SelecionarValidacaoInternal( int codPedido, bool manterVinculo ) {

			PEDIDOS pedido;
			EFSelectOptions<PEDIDOS> selOp = new EFSelectOptions<PEDIDOS>( manterVinculo );
			try {
				pedido = Options.Unit.Pedido.Find( codPedido, selOp );
			} catch (DbUpdateException ex) {
				if (Logger != null) {
					Logger.WriteException( ex );
				}
				this.HandleFbException( SrvFactory.OrigemOperacao, ex );

				Task.Delay( 1500 ).Wait();
				pedido = Options.Unit.Pedido.Find( codPedido, selOp );
			}

			if (pedido == null) {
				throw new DBKeyNotFoundException( codPedido.ToString() );
			}
			return pedido;
		}

		/// <summary>
		/// Verifica Número Dispinível.
		/// </summary>
		/// <param name="mesaComanda">
		/// O número da comanda ou mesa para verificar o disponibilidade.
		/// </param>
		/// <returns>
		/// true caso o número da comanda ou mesa esteja disponível, senão, false.
		/// </returns>
		private bool VerificarNumeroDiponivelInternal( int mesaComanda ) {
			// The number counts as available only when no order has it with both FechadoEm and
			// ExcluidoEm null, so closed or deleted orders do not block it.
			bool resultado = false;

			var filter = new List<IFilterItem>();
			filter.AddFilter( PedidoColunas.Numero, FilterOperators.EqualTo, mesaComanda );
			filter.AddFilter( PedidoColunas.FechadoEm, FilterOperators.IsNull );
			filter.AddFilter( PedidoColunas.ExcluidoEm, FilterOperators.IsNull );

			var selparam = new CmdSelectParam() { Filters = filter };

			try {

				if (Options.CmdUnit.VendaCmd.SelecionarPedidoCodigoPrimeiro( selparam ).Count() == 0) {
					resultado = true;
				}
			} catch (DbUpdateException ex) {
				if (Logger != null) {
					Logger.WriteException( ex );
				}
				this.HandleFbException( SrvFactory.OrigemOperacao, ex );

				Task.Delay( 1500 ).Wait();
				if (Options.CmdUnit.VendaCmd.SelecionarPedidoCodigoPrimeiro( selparam ).Count() == 0) {
					resultado = true;
				}
			}

			return resultado;
		}

		/// <summary>
		/// Runs the same open-order query as the availability check, but returns the first matching
		/// order code, or null when none match.
		/// </summary>
		private async Task<int?> RetornaNumeroPedidoEmAbertolInternal( int mesaComanda ) {
			int? resultado = null;

			var filter = new List<IFilterItem>();
			filter.AddFilter( PedidoColunas.Numero, FilterOperators.EqualTo, mesaComanda );
			filter.AddFilter( PedidoColunas.FechadoEm, FilterOperators.IsNull );
			filter.AddFilter( PedidoColunas.ExcluidoEm, FilterOperators.IsNull );

			var selparam = new CmdSelectParam() { Filters = filter };
			IEnumerable<int> codigos;
			try {
				codigos = Options.CmdUnit.VendaCmd.SelecionarPedidoCodigoPrimeiro( selparam );
				if (codigos.Count() > 0) {
					resultado = codigos.FirstOrDefault();
				}
			} catch (DbUpdateException ex) {
				if (Logger != null) {
					Logger.WriteException( ex );
				}
				this.HandleFbException( SrvFactory.OrigemOperacao, ex );

				// The delay is awaited here, but the queries themselves run synchronously.
				await Task.Delay( 1500 );
				codigos = Options.CmdUnit.VendaCmd.SelecionarPedidoCodigoPrimeiro( selparam );
				if (codigos.Count() > 0) {
					resultado = codigos.FirstOrDefault();
				}
			}

			return resultado;
		}

		/// <summary>
		/// Calcula o valor do desconto.
		/// </summary>
		private decimal? CalcularInternal( decimal baseCalculo, decimal? perc, decimal? val ) {
			// A percentage wins over a value. When perc is set, val is ignored and CalcularValor
			// is used; when only val is set, CalcularPercentual is used; when both are null, the
			// result is null.
			decimal? resultado = null;
			if (perc != null) {
				resultado = CalculoHelper.CalcularValor( baseCalculo, perc.Value );
			} else if (val != null) {
				resultado = CalculoHelper.CalcularPercentual( baseCalculo, val.Value );
			}

			return resultado;
		}

		/// <summary>
		/// Realiza todo o calculo do pedido conforme o parametro para ser salvo no cabeçalho do pedido. 
		/// </summary>
		private TotalItens TotalizarItensInternal( int codPedido ) {
			var totalItens = new TotalItens();
			// Tip product detail codes are fetched first; if that fails, the method throws before
			// reading the order.
			var codigosGorjeta = srvProduto.RetornarCodigoDetalheGorjeta();
			codigosGorjeta.ThrowWhenFalse();
			var codigosGorjetaIds = codigosGorjeta.Model;

			var pedido = SelecionarValidacaoInternal( codPedido, true );

			// The discount base comes from SomarValoresPedido on the header, not from the item
			// loop below.
			totalItens.ValorBaseCalculoDesconto = pedido.SomarValoresPedido();

			var filtroItem = new FiltroItem( apenasAtivos: false, apenasPrincipal: false );
			var itens = Options.Unit.PedidoItem.ListarPorPedido( codPedido, filtroItem );

			bool possuiFlagServico;
			foreach (var item in itens) {

				totalItens.ValorTotalItensIncuindoGorjeta += item.ValorTotal;

				if (item.ICMSDESONDESCNF == 1) {
					totalItens.ValorTotalIcmsDeson += item.VALORICMSDESON.ToDecimal();
				}

				possuiFlagServico = false;
				//' IDENTIFICA TOTAL SE CALCULO COM TAXA DE SERVIÇO
				if (item.PRODUTODETALHE.PRODUTOS.ISENTOTAXASERVICO == OpcoesSN.Nao) {
					if ((item.CODIGOITEMPEDIDOTIPO != (int?)PedidoItemTipos.Complemento) &&
						(item.CODIGOITEMPEDIDOTIPO != (int?)PedidoItemTipos.ItemCombo)
					) {
						possuiFlagServico = true;
					} else if (item.ITEMPEDIDOPAI.PRODUTODETALHE.PRODUTOS.ISENTOTAXASERVICO == OpcoesSN.Nao) {
						possuiFlagServico = true;
					}
				}
				if (possuiFlagServico) {
					totalItens.ValorBaseCalculoServico += item.ValorTotal;
				}

				//' IDENTIFICA ITENS QUE ATRIBUEM GORJETA
				if (codigosGorjetaIds.Count() > 0 && codigosGorjetaIds.Contains( item.CODIGOPRODUTODETALHE.Value )) {
					totalItens.ValorTotalItensGorjeta += item.ValorTotal;
				} else {
					totalItens.ValorTotalItensNaoGorjeta += item.ValorTotal;
				}
			}

			return totalItens;
		}
	}
}
