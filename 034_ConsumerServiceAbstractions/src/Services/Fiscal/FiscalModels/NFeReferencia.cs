/*
 * Holds one referenced invoice key, required and at most 44 characters, with an optional numeric
 * code.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels
{
    public class NFeReferencia
    {
        public long? Codigo { get; set; }
        [Required, StringLength(44)]
        public string BA02_refNFe { get; set; }
    }
}
