/*
 * Holds the local printer settings for one machine: column count, font, printer name, text-only
 * and receipt layout choices, logo bytes and kitchen auto-print. IsImpressora80mm is derived from
 * the column count alone.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class ImpressaoLocalConfig
    {
        public string MaquinaID { get; set; }
        public int ColunasImpressao { get; set; }
        public string TamanhoFonte { get; set; }
        public int QuebraLinhaFinal { get; set; }
        public string Fonte { get; set; }
        public string Impressora { get; set; }
        public bool SomenteTexto { get; set; }
        public bool UsarNovoCupom { get; set; }
        /// <summary>
        /// Raw image bytes; null when no logo is set.
        /// </summary>
        public byte[] Logo { get; set; }
        public bool AutoImprimeCozinha { get; set; }

        /// <summary>
        /// True when ColunasImpressao is 62 or more; 48 columns gives false, 62 or 80 gives true.
        /// </summary>
        public bool IsImpressora80mm
        {
            get
            {
                if (ColunasImpressao >= 62)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
