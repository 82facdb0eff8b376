/*
 * Holds a referenced document key that validation requires to be exactly 44 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace MelvoLix.NFe
{
    public class ConteudoEmissaoDocReferenciado
    {
        [Required]
        [StringLength(44, MinimumLength = 44)]
        public string BA02_refNFe { get; set; }

    }
}
