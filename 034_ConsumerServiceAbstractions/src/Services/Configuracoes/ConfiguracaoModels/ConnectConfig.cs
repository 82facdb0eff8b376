/*
 * Holds the link settings: database GUID, base version and sync timestamps.
 */
using System;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class ConnectConfig
    {
        public string DbGuid { get; set; }

        /// <summary>
        /// A byte, so values run 0 to 255; null when unknown.
        /// </summary>
        public byte? VersaoBase { get; set; }

        #region Sincronização
        /// <summary>
        /// Each timestamp is null until its event has happened.
        /// </summary>
        public DateTime? InicioSincronizacaoEm { get; set; }
        public DateTime? UltimaSincronizacaoEm { get; set; }
        public DateTime? SolicitacaoExclusaoEm { get; set; }
        #endregion
    }
}
