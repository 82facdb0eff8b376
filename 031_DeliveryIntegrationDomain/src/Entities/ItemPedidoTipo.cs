/*
 * Maps an ITEMPEDIDOTIPO row: an integer key, a required description of up to 50 characters, and
 * its ITENSPEDIDO rows, which the constructor starts as an empty set.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.ITEMPEDIDOTIPO")]
    public class ITEMPEDIDOTIPO
    {
        public ITEMPEDIDOTIPO()
        {
            ITENSPEDIDO = new HashSet<ITENSPEDIDO>();
        }

        [Key]
        public int CODIGO { get; set; }

        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }

        public virtual ICollection<ITENSPEDIDO> ITENSPEDIDO { get; set; }
    }
}
