/*
 * Holds fiscal sync progress: last station, XML folder and last consolidated note numbers.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class FiscalSyncConfig
    {
        public short UltimaEstacao { get; set; }
        public string DiretorioXml { get; set; }
        /// <summary>
        /// Long, so note numbers are not bound by the int range.
        /// </summary>
        public long UltimaNFCeConsolidada { get; set; }
        public long UltimaNFeConsolidada { get; set; }
    }
}
