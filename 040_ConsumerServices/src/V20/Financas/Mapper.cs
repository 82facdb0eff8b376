/*
 * Converts between finance entities and their DTOs through extension methods. Entity-to-DTO
 * methods start from a MapObject copy and DTO-to-entity methods from CopyPropertiesTo. The payment
 * mappings then set by hand the fields the copy leaves out, such as the codes and the form of
 * payment.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Services.Financas.CaixaModels;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Services.Financas.SolicitacaoPagamentoModels;

namespace Consumer.Services.V20.Financas
{
	public static class Mapper
	{
		#region Pagamento

		#region PagamentoDto
		public static PagamentoDto Map(this PAGAMENTOS source)
		{
			var dest = source.MapObject<PagamentoDto>();
			dest.Codigo = source.CODIGO;
			dest.CodigoCaixa = source.CODIGOCAIXA;
			dest.FormaPagamento = source.FormaPagamentoOperadoraCartao;
			// True only when the form of payment is loaded and its ONLINE flag equals SimNao.Sim;
			// a null FORMASPAGAMENTO gives false.
			dest.Online = source.FORMASPAGAMENTO?.ONLINE == (int)CALVONO.Common.SimNao.Sim;

			return dest;
		}

		/// <summary>
		/// Writes into an existing entity rather than creating one, so the caller supplies the row
		/// to update.
		/// </summary>
		public static void Map(this PagamentoDto source, PAGAMENTOS dest)
		{
			source.CopyPropertiesTo(dest);
			dest.CODIGO = source.Codigo;
			dest.CODIGOCAIXA = source.CodigoCaixa;
		}

		public static PagamentoVisaoModel MapToPagamentoVisaoModel(this PAGAMENTOS source)
		{
			var dest = source.MapObject<PagamentoVisaoModel>();
			dest.Codigo = source.CODIGO;
			dest.FormaPagamentoOperadoraCartao = source.FormaPagamentoOperadoraCartao;

			return dest;
		}
		#endregion

		#endregion

		#region Caixa
		#region CaixaDto
		/// <summary>
		/// The cash-operation and payment-request mappings rely entirely on the property copy and
		/// set no extra fields.
		/// </summary>
		public static CaixaOperacaoDto Map(this CAIXAOPERACAO source)
		{
			return source.MapObject<CaixaOperacaoDto>();
		}

		public static void Map(this CaixaOperacaoDto source, CAIXAOPERACAO dest)
		{
			source.CopyPropertiesTo(dest);
		}
		#endregion
		#endregion

		#region SolicitacaoPagamento
		#region SolicitacaoPagamentoDto
		public static SolicitacaoPagamentoDto Map(this SOLICITACAOPAGAMENTO source)
		{
			return source.MapObject<SolicitacaoPagamentoDto>();
		}

		public static void Map(this SolicitacaoPagamentoDto source, SOLICITACAOPAGAMENTO dest)
		{
			source.CopyPropertiesTo(dest);
		}
		#endregion
		#endregion
	}
}
