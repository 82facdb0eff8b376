/*
 * Holds the backup settings: CNPJ, version, backup folder and two provider tokens.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class BackupConfig
    {
        public string Cnpj { get; set; }
        public string Versao { get; set; }
        public string PastaBackup { get; set; }
        /// <summary>
        /// Kept as plain strings with no format check here.
        /// </summary>
        public string TokenDropBox { get; set; }
        public string GoogleRefreshToken { get; set; }
    }
}
