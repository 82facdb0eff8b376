using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Fiscal.NFConfigModels;

namespace Consumer.ServiceAbstractions.Services.Fiscal
{
    /// <summary>
    /// Define funções para manipulação das configurações do NFe/NFCe para a estação informada
    /// </summary>
    public interface INFConfigService
    {

        /// <summary>
        /// The configuration is stored per workstation, keyed by its short code.
        /// </summary>
        IExecutionResponse SalvarConfigEstacao(short codEstacao, NFConfigEstacao config);

        SingleResponse<NFConfigEstacao> SelecionarConfigEstacao(short codEstacao);
    }
}
