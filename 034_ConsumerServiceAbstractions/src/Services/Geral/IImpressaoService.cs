using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.CozinhaModels;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    /// <summary>
    /// Define funções vinculadas ao serviço de impressão
    /// </summary>
    public interface IImpressaoService
    {
        ListResponse<CozinhaInfo> ListarComImpressao();

        /// <summary>
        /// Retorna a impressora de delivery para a maquinaID informada
        /// </summary>
        SingleResponse<string> RetornarImpressoraDelivery(string maquinaID);
    }
}
