using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Fiscal.NFeNFCeModels;

namespace Consumer.ServiceAbstractions.Services.Fiscal
{
    /// <summary>
    /// Realiza as operações do NFCe
    /// </summary>
    public interface INFCeService
    {
        /// <summary>
        /// Pesquisa todas as notas que estão sendo emitidas pelo EmissorApp e que podem ser consolidadas e enviadas no lote para sefaz
        /// </summary>
        /// <param name="opcoes">Opções de consulta</param>
        ListResponse<NFInfoConsolidacao> PesquisarNotasConsolidar(PesquisaConsolidacaoOpcoes opcoes);

        /// <summary>
        /// Consolida o arquivo o mediante código da nota.
        /// Deve ser pesquisado inicialmente pelo Método PesquisarNotasConsolidar para obter os códigos dos arquivos semi-processados
        /// </summary>
        /// <param name="codigo">Código do Arquivo (podem ser consolidados até 50 notas do mesmo lote/arquivo)</param>
        IExecutionResponse ConsolidarArquivo(long codigo);
    }
}
