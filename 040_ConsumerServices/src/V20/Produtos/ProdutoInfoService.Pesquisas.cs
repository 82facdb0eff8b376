/*
 * Reports whether a product detail has active wizard questions by asking the ProdutoDetalheWizard
 * repository. Errors are turned into a response the same way as in the rest of ProdutoInfoService.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Produtos
{
    public partial class ProdutoInfoService
    {
        /// <summary>
        /// The repository's boolean is returned unchanged. A ResponseException keeps its own
        /// response, and any other exception is logged and wrapped.
        /// </summary>
        public SingleResponse<bool> VerificarPerguntasAtivas(int codProdutoDetalhe)
        {
            try
            {
                var result = Options.Unit.ProdutoDetalheWizard.VerificarPerguntasAtivas(codProdutoDetalhe);
                return new SingleResponse<bool>(result);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }
    }
}
