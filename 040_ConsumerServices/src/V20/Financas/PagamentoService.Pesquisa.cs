using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.Abstractions.Data.V2;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Financas
{
	public partial class PagamentoService
	{
		/// <summary>
		/// Loads with full: false. The name suggests related entities are not loaded, so the mapped
		/// dto may lack navigation data.
		/// </summary>
		public SingleResponse<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto> Selecionar(int codPagamento)
		{
			try
			{
				var param = new EFSelectOptions<PAGAMENTOS>(full: false);
				var elto = Options.Unit.Pagamento.Find(codPagamento, param);
				if (elto == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPagamento));

				return new SingleResponse<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto>(Mapper.Map(elto));
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto>(ex);
			}
		}
		/// <summary>
		/// When apenasAtivos is true, the repository call is given the same flag that every delete,
		/// transfer and total in this service passes as true.
		/// </summary>
		public ListResponse<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto> ListarPedido(int codPedido, bool apenasAtivos)
		{
			try
			{
				ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto elto;
				var itens = Options.Unit.Pagamento.ListarPedido(codPedido, apenasAtivos);

				var lista = new List<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto>();
				Helper.ForEach(itens, r =>
				{
					elto = Mapper.Map(r);
					lista.Add(elto);
				});

				return new ListResponse<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto>(lista);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToListResponse<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ListResponse<ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoDto>(ex);
			}
		}

        /// <summary>
        /// Sums active payments only. A null VALOR counts as 0, and an order with no payments
        /// totals 0.
        /// </summary>
        public SingleResponse<decimal> SomarPagamentoPedido(int codPedido)
        {
            try
            {
                return new SingleResponse<decimal>(Options.Unit.Pagamento.ListarPedido(codPedido, true).Sum(r => r.VALOR??0));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<decimal>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
        }


        /// <summary>
        /// Returns only the payment keys, in the order the repository lists them.
        /// </summary>
        public ListResponse<int> SelecionarCodigosPedido(int codPedido, bool apenasAtivos)
        {
            try
            {
                return new ListResponse<int>(Options.Unit.Pagamento.ListarPedido(codPedido, apenasAtivos).Select(r => r.CODIGO).ToList());
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<int>(ex);
            }
        }
    }
}
