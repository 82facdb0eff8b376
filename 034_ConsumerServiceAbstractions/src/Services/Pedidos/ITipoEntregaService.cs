using System.Collections.Generic;
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    /// <summary>
    /// Interface de serviço para operações relacionados a tipo de entrega
    /// </summary>
    public interface ITipoEntregaService
    {
        /// <summary>
        /// Lista os tipos de entrega retornando o código e valor
        /// </summary>
        /// <returns>Lista de tipos de entrega</returns>
        ListResponse<KeyValuePair<int, string>> ListarChaveValor();
    }
}
