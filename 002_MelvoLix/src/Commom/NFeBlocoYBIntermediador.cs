/*
 * Holds the intermediary block. DataAnnotations require a CNPJ of exactly 14 characters, and the
 * registration identifier uses the group-labelled attribute.
 */
namespace MelvoLix.Commom
{
    using System.ComponentModel.DataAnnotations;
    using CALVONO.Common.Attributes;

    public class NFeBlocoYBIntermediador
    {
        private const string Grupo = "Intermediador";

        [StringLength(14, MinimumLength = 14)]
        [Required]
        public string YB02_CNPJ { get; set; }

        [OptionalRequired(false, 2, 60, Grupo)]
        public string YB03_idCadIntTran { get; set; }
    }
}
