/*
 * Category service with an empty body: it declares no members of its own, so its behaviour is
 * whatever it inherits from ServiceUnit.
 */
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.CommonObjects;
using Consumer.Utils.Extensions;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;

namespace Consumer.Services.V20.Produtos
{
    public class CategoriaService : ServiceUnit, ICategoriaService
    {
    }
}
