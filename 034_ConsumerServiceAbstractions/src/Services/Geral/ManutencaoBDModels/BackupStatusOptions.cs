/*
 * Backup status codes with explicit values 0 to 7, each carrying a DescriptionAttribute label;
 * None (0) is the default for an unset field.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels
{
    public enum BackupStatusOptions
    {
        [Description("Nenhum")]
        None = 0,

        [Description("Sem conexão")]
        NoConnection = 1,

        /// <summary>
        /// From 2 upward, errors take even values and successes odd ones, pairing validation (2/3),
        /// backup (4/5) and restore (6/7).
        /// </summary>
        [Description("Erro de validação")]
        ValidationError = 2,

        [Description("Validação bem sucedida")]
        ValidationSuccess = 3,

        [Description("Erro de backup")]
        BackupError = 4,

        [Description("Backup realizado")]
        BackupCompleted = 5,

        [Description("Erro de restore")]
        RestoreError = 6,

        [Description("Restore realizado")]
        RestoreCompleted = 7
    }
}
