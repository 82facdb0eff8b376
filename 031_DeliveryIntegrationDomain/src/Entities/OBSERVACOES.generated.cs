/*
 * Entity Framework mapping of the Firebird.OBSERVACOES table: a required description of at most 40
 * characters and a collection of ETIQUETAS, which the constructor creates empty so children can be
 * added to a new instance.
 */
namespace CALVONO.Consumer.Data.Entities
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Firebird.OBSERVACOES")]
    public class OBSERVACOES
    {
        public OBSERVACOES()
        {
            this.ETIQUETAS = new HashSet<ETIQUETAS>();
        }

        [Key]
        public int CODIGO { get; set; }
        [Required]
        [StringLength(40)]
        public string DESCRICAO { get; set; }

        public virtual ICollection<ETIQUETAS> ETIQUETAS { get; set; }
    }
}
