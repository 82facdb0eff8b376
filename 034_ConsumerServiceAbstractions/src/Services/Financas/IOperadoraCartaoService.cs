/*
 * One call listing int-to-string pairs for a given codFormaPagto.
 */
using Consumer.CommonObjects.Responses;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    public interface IOperadoraCartaoService
    {
        ListResponse<KeyValuePair<int, string>> ListarSelecao(int codFormaPagto);
    }
}
