/*
 * Asynchronously lists observation display items, keyed by Int32, for one category.
 */
using System;
using System.Threading.Tasks;
using CALVONO.Common;
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Produtos;

public interface IObservacaoService
{
    Task<ListResponse<ItemExibicao<Int32>>> ListarExibicaoAsync(Int32 codCategoria);
}
