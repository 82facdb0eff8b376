/*
 * Backup history and execution contract: inserts history from a NovoHistoricoBackupDto, reads the
 * latest record back, reports backup runs and fetches execution info.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface IManutencaoBDService
    {
        SingleResponse<int?> InserirHistorico(NovoHistoricoBackupDto dto);
        SingleResponse<HistoricoBackupDto> SelecionarUltimoHistorico();
        /// <summary>
        /// Same result type as SelecionarUltimoHistorico, but this one also takes a System.Version.
        /// </summary>
        SingleResponse<HistoricoBackupDto> SelecionarUltimoHistoricoValido(Version versao);
        IExecutionResponse ReportarExecucaoBackup(ExecucaoBackupParam param);
        SingleResponse<InfoExecucaoDto> ObterInfoExecucao();
    }
}
