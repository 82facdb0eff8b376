/*
 * Sender data checked by data annotations: a required version, a CNPJ of exactly 14 characters and
 * a signature of 1 to 344 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace MelvoLix.NFe
{
    public class ConteudoEmissaoSat
    {
        [Required]
        public string A03_versaoDadosEnt { get; set; }

        [Required]
        [StringLength(14, MinimumLength = 14)]
        public string B11_CNPJ { get; set; }

        [Required]
        [StringLength(344, MinimumLength = 1)]
        public string B12_signAC { get; set; }
    }
}
