/*
 * Lists and looks up customized products as response objects instead of returning entities.
 * Entities come from the Options.Unit repositories, are converted one at a time by
 * MapperProdutoPersonalizado and are wrapped in a ListResponse or SingleResponse. Both methods
 * handle errors the same way. A ResponseException has its response logged and converted to the
 * method's return type, and any other exception is logged and wrapped, so failures inside the try
 * blocks reach callers as responses.
 */
using System;
using System.Collections.Generic;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoPersonalizadoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Services.V20.Produtos
{
    public class ProdutoPersonalizadoService : ServiceUnit, IProdutoPersonalizadoService
    {
        public ListResponse<ProdutoPersonalizadoInfo> ListarComTamanhoAtivo(bool somentePersonalizavel)
        {
            try
            {
                // The flag is passed straight to the repository, which does the filtering; this
                // method only maps what comes back.
                var entities = Options.Unit.ProdutoPersonalizado.ListarComTamanhoAtivo(somentePersonalizavel);
                var produtosInfo = new List<ProdutoPersonalizadoInfo>();

                // An empty result is not an error: it yields a ListResponse holding an empty list.
                foreach (var entity in entities)
                {
                    var produtoInfo = MapperProdutoPersonalizado.Map(entity);
                    produtosInfo.Add(produtoInfo);
                }

                var response = new ListResponse<ProdutoPersonalizadoInfo>(produtosInfo);
                return response;
            }
            catch (ResponseException ex)
            {
                // Logging is skipped when Logger is null, but the converted response is still
                // returned.
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<ProdutoPersonalizadoInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoPersonalizadoInfo>(ex);
            }
        }

        /// <summary>
        /// Seleciona os dados do produto personalizado em que possui o tamanho do produto informado!
        /// </summary>
        /// <param name="codProduto">Código do produto</param>
        public SingleResponse<ProdutoPersonalizadoInfo> SelecionarPorProduto(int codProduto)
        {
            try
            {
                // Only details that are not deleted, not paused and linked to a size qualify,
                // since the customized product is reached through that size.
                var search = new CALVONO.Common.Data.EF.Patterns.V2.Repositories.EFSelectParam<CALVONO.Consumer.Data.Entities.PRODUTODETALHE>
                {
                    Filter = r => r.CODIGOPRODUTO == codProduto &&
                                  r.DATADELETE == null &&
                                  r.DATAPAUSADO == null &&
                                  r.CODIGOPRODUTOTAMANHO != null
                };

                // Only the first matching detail is used, and other qualifying sizes of the same
                // product are not consulted.
                var produtoDetalhe = Options.Unit.ProdutoDetalhe.FindFirst(search);

                if (produtoDetalhe == null)
                    throw new RuleValidationException("Produto não possui tamanhos disponíveis!");

                // The null-conditional lets a detail whose size is not loaded or has no customized
                // product fall into the same not-found check below.
                var produtoPersonalizado = produtoDetalhe.PRODUTOTAMANHO?.PRODUTOPERSONALIZADO;

                if (produtoPersonalizado == null)
                    throw new RuleValidationException("Produto personalizado não encontrado!");

                var produtoInfo = MapperProdutoPersonalizado.Map(produtoPersonalizado);

                return new SingleResponse<ProdutoPersonalizadoInfo>(produtoInfo);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<ProdutoPersonalizadoInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ProdutoPersonalizadoInfo>(ex);
            }
        }
    }
}
