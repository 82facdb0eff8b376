/*
 * One parameterless call listing int-to-string pairs.
 */
using Consumer.CommonObjects.Responses;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    public interface IPosService
    {
        ListResponse<KeyValuePair<int, string>> ListarSelecao();
    }
}
