using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Abstractions.Data.Filters;
using Consumer.Common.Db;
using Consumer.Common.Filters.Extensions;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Db.Firebird;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Repositories.Models;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.Extensions;
using Consumer.Services.Infra;
using Consumer.Services.Infra.Filters.Pedidos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;

namespace Consumer.Services.V20.Pedidos {
	public partial class PedidoService {
		#region Calculos

		/// <summary>
		/// Somar os valores dos itens e fechamento para gravar no pedido. 
		/// </summary>
		public IExecutionResponse AtualizarSomaItens( int codPedido ) {
			// Recomputes the order's item total and ICMS exemption discount; ResponseException
			// carries its own response, anything else is logged and wrapped.
			try {
				SomarItensInternal( codPedido );
				return new ExecutionResponse();
			} catch (ResponseException ex) {
				if (Logger != null) {
					Logger.WriteResponse( ex.Response );
				}
				return ex.Response.ToExecutionResponse();
			} catch (Exception ex) {
				if (Logger != null) {
					Logger.WriteException( ex );
				}
				return new SingleResponse<PedidoDto>( ex );
			}
		}

		/// <summary>
		/// Inserir Percentual ou Valor do desconto ao Pedido
		/// </summary>
		public IExecutionResponse AplicarDesconto( int codPedido, PercentualValor percValor ) {
			try {
				// Loaded without keeping the entity attached, unlike the other operations here.
				var pedido = SelecionarValidacaoInternal( codPedido );
				// Both percentage and value are stored as given; either may be null, and nothing
				// here reconciles one with the other.
				pedido.PERCENTUALDESCONTO = percValor.Percentual;
				pedido.TOTALDESCONTO = percValor.Valor;
				GeneralExtensions.GetValidationResponse( pedido ).ThrowWhenFalse();
				Options.Unit.Pedido.Modify( pedido );

				return new ExecutionResponse();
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

		/// <summary>
		/// Alteração no desconto do pedido
		/// </summary>
		public IExecutionResponse ModificarDesconto( int codPedido, ModificacaoDescontoParam param ) {
			try {
				var pedido =SelecionarValidacaoInternal( codPedido, true );

				// A missing discount counts as zero, so granting on an order without a discount
				// starts from zero.
				decimal? totalDesconto = pedido.TOTALDESCONTO.GetValueOrDefault();
				decimal? mDesconto = null;
				if ( param.Opcao == OpcoesDesconto.Conceder ) {
					mDesconto = totalDesconto + param.Valor;
				} else {
					mDesconto = totalDesconto - param.Valor;
				}

				// A result of zero or below clears the discount instead of storing a negative
				// value, e.g. 5 minus 8 gives null, not -3.
				if ( ( mDesconto <= 0 ) || mDesconto == null ) {
					mDesconto = null;
				}
				pedido.TOTALDESCONTO = mDesconto;
				// atualizar percentual
				if ( pedido.PERCENTUALDESCONTO.HasValue ) {
					// The percentage is only refreshed when one was set, and is derived from the
					// new value over the item total through the value branch of CalcularInternal.
					pedido.PERCENTUALDESCONTO =
						CalcularInternal(
							pedido.VALORTOTALITENS.GetValueOrDefault(),
							null,
							mDesconto
						);
				}

				GeneralExtensions.GetValidationResponse( pedido ).ThrowWhenFalse();
				Options.Unit.Pedido.Modify( pedido );

				return new ExecutionResponse();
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

		/// <summary>
		/// Inserir Percentual ou Valor da taxa de serviço ao Pedido.
		/// </summary>
		public IExecutionResponse AplicarTaxaServico( int codPedido, PercentualValor percValor ) {
			try {
				var pedido = SelecionarValidacaoInternal( codPedido, true );
				pedido.PERCENTUALTAXASERVICO = percValor.Percentual;
				// Percentage and value are stored as given, with no recalculation against the item
				// total.
				pedido.TOTALSERVICO = percValor.Valor;



				GeneralExtensions.GetValidationResponse( pedido ).ThrowWhenFalse();
				Options.Unit.Pedido.Modify( pedido );
				return new ExecutionResponse();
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

		/// <summary>
		/// Soma os valores dos Itens Pedidos para o fechamento no Pedido.
		/// </summary>
		private void SomarItensInternal( int codPedido ) {
			// Cancelled (deleted) items are not counted, so the header total can differ from
			// TotalizarItensInternal, which keeps them.
			var filtroItem = new FiltroItem( apenasAtivos: true, apenasPrincipal: false );
			var itensPedido = Options.Unit.PedidoItem.ListarPorPedido( codPedido, filtroItem );
			var pedido = Options.Unit.Pedido.Find( codPedido );
			if (pedido == null) {
				throw new DBKeyNotFoundException( codPedido );
			}


			//totalizar valores
			pedido.VALORTOTALITENS = itensPedido.Where( r => r.CODIGOPAI == null ).Sum( r => r.ValorTotalIncluindoFilhos ).Truncar( 2 );
			// Only items flagged with ICMSDESONDESCNF equal to 1 add their exempted ICMS to the
			// order discount.
			pedido.TOTALDESCONTOICMSDESON = itensPedido.Where( p => p.ICMSDESONDESCNF == 1 ).Sum( r => r.VALORICMSDESON ).Truncar( 2 );
			GeneralExtensions.GetValidationResponse( pedido ).ThrowWhenFalse();

			// A zero from Modify means no row was written, and that is treated as a save error.
			if (Options.Unit.Pedido.Modify( pedido ) == 0) {
				throw new RuleValidationException( PadraoRes.ErroAoSalvar );

			}

			if (Logger != null) {
				Logger.WriteInfo(
					$"Pedido: {pedido.CODIGO} - tag: {pedido.TAG} - valor itens: {pedido.VALORTOTALITENS}."
				);
			}
		}

		private void CalcularTaxaDescontoInternal( int codPedido ) {
			var pedido = SelecionarValidacaoInternal( codPedido, true );
			// With neither a service nor a discount percentage there is nothing to derive, so the
			// items are not totalled at all.
			if ( ( pedido.PERCENTUALTAXASERVICO.GetValueOrDefault() == 0 ) && ( pedido.PERCENTUALDESCONTO.GetValueOrDefault() == 0 ) ) {
				return;
			}

			var total = TotalizarItensInternal( codPedido );
			// Fixed service or discount values without a percentage are left as they are.
			if (pedido.PERCENTUALTAXASERVICO > 0) {
				pedido.TOTALSERVICO = CalcularInternal( total.ValorBaseCalculoServico, pedido.PERCENTUALTAXASERVICO, null );
			}
			if (pedido.PERCENTUALDESCONTO > 0) {
				pedido.TOTALDESCONTO = CalcularInternal( total.ValorBaseCalculoDesconto, pedido.PERCENTUALDESCONTO, null );
			}

			GeneralExtensions.GetValidationResponse( pedido ).ThrowWhenFalse();
			Options.Unit.Pedido.Modify( pedido );
		}

		private void CalcularIvaInternal( int codPedido ) {
			//'calcular o Iva
			var cfgIva = ConfiguracaoFlyweight.GetIvaConfig();
			decimal? ivaPedido = null;

			var pedido = SelecionarValidacaoInternal( codPedido, true );
			// When VAT is inactive the order's VAT is cleared to null.
			if (cfgIva.Ativo == true) {
				ivaPedido = CalcularInternal(
					pedido.VALORTOTALITENS.GetValueOrDefault(),
					new decimal?(cfgIva.Percentual),
					null
				);
			}
			// Writes only when the value changed, avoiding a needless update.
			if (pedido.VALORIVA != ivaPedido) {
				pedido.VALORIVA = ivaPedido;
				Options.Unit.Pedido.Modify( pedido );
			}
		}

		#endregion
	}
}
