using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    /// <summary>
    /// Define a funcoes vinculadas ao log geral da aplicação
    /// </summary>
    public interface ILogGeralService
    {
        /// <summary>
        /// Returns the new log id as a long. The overload below takes just an origin and a
        /// description.
        /// </summary>
        SingleResponse<long> Criar(NovoLogParam param);

        SingleResponse<long> Criar(string origem, string descricao);
    }
}
