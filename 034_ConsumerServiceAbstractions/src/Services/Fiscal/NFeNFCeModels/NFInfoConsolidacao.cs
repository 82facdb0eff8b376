/*
 * Invoice data used for consolidation: code, optional emission time, access key, station code and
 * a copied-file flag.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Fiscal.NFeNFCeModels
{
    public class NFInfoConsolidacao
    {
        public long Codigo { get; set; }
        public DateTime? EmitidaEm { get; set; }
        public string ChaveAcesso { get; set; }
        public short? CodigoEstacao { get; set; }
        /// <summary>
        /// Nullable, so three states exist: copied, not copied and not recorded.
        /// </summary>
        public bool? ArquivoCopiado { get; set; }
    }
}
