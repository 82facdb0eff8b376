/*
 * Carries the group, CNPJ, note key and justification text used to cancel a note.
 */
using System.ComponentModel.DataAnnotations;

namespace MelvoLix.NFe
{
    public class DadosCancelamentoNFe
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string ChaveNota { get; set; }
        /// <summary>
        /// The justification needs at least 15 characters. Null passes this check.
        /// </summary>
        [StringLength(int.MaxValue, MinimumLength = 15)]
        public string Justificativa { get; set; }
    }
}
