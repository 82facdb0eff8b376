/*
 * Reads one sale unit, either by its short code or by its abbreviation, and returns it as a
 * UnidadeComercializacaoDto wrapped in a SingleResponse. A missing row is turned into a
 * DBKeyNotFoundException carrying the searched value. That exception then passes through the same
 * catch blocks as any other error: a ResponseException has its response logged and converted, and
 * anything else is logged and wrapped.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.UnidadeComercializacao;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Services.V20.Produtos
{
    public class UnidadeComercializacaoService : ServiceUnit, IUnidadeComercializacaoService
    {
        public SingleResponse<UnidadeComercializacaoDto> Selecionar(short codigo)
        {
            try
            {
                // The lookup is by key, so at most one entity is expected.
                var entity = Options.Unit.UnidadeComercializacao.Find(codigo);

                // The code goes into the exception so the resulting response shows which key was
                // not found.
                if (entity == null)
                    throw new DBKeyNotFoundException(codigo);

                var response = new SingleResponse<UnidadeComercializacaoDto>(MapperUnidadeComercializacao.Map(entity));
                return response;
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<UnidadeComercializacaoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<UnidadeComercializacaoDto>(ex);
            }
        }

        public SingleResponse<UnidadeComercializacaoDto> SelecionarSigla(string sigla)
        {
            try
            {
                var entity = Options.Unit.UnidadeComercializacao.SelecionarSigla(sigla);

                // Here the abbreviation string is passed instead of a numeric code, so the error
                // reports the searched text.
                if (entity == null)
                    throw new DBKeyNotFoundException(sigla);

                var response = new SingleResponse<UnidadeComercializacaoDto>(MapperUnidadeComercializacao.Map(entity));
                return response;
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<UnidadeComercializacaoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<UnidadeComercializacaoDto>(ex);
            }
        }
    }
}
