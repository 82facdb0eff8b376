/*
 * Maps a GRUPODRE row keyed by a short code, with a short ORDEM value, a required description of
 * at most 50 characters and its CATEGORIACONTAS rows, which the constructor starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.GRUPODRE")]
    public class GRUPODRE
    {
        public GRUPODRE()
        {
            CATEGORIACONTAS = new HashSet<CATEGORIACONTAS>();
        }

        [Key]
        public short CODIGO { get; set; }

        public short ORDEM { get; set; }

        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }

        public virtual ICollection<CATEGORIACONTAS> CATEGORIACONTAS { get; set; }
    }
}
