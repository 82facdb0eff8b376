/*
 * Result of one backup run: when it happened, a success flag, a message, an optional status and
 * the backup file path.
 */
using System;
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;

public class ExecucaoBackupParam
{
    public DateTime Momento { get; set; }

    public bool Sucesso { get; set; }

    public string Mensagem { get; set; }

    public BackupStatusOptions? BackupStatus { get; set; }

    public string CaminhoBackup { get; set; }
}
