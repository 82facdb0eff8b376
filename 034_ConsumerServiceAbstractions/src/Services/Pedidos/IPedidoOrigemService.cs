/*
 * Two listings with no arguments: full PedidoOrigemModel items, or int-to-string KeyValuePair
 * entries.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoOrigemModels;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IPedidoOrigemService
    {
        ListResponse<PedidoOrigemModel> Listar();
        ListResponse<KeyValuePair<int, string>> ListarChaveValor();

    }
}
