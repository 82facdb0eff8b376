/*
 * Maps a status lookup keyed by a two-character code, with a required description, a
 * database-computed CODIGODESCRICAO, two rate-type strings of up to ten characters, and the
 * ITEMPEDIDOFISCAL and PRODUTOS rows that reference it. It has the same shape as
 * SITUACAOTRIBUTARIAPIS.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.SITUACAOTRIBUTARIACOFINS")]
    public class SITUACAOTRIBUTARIACOFINS
    {
        public SITUACAOTRIBUTARIACOFINS()
        {
            this.ITEMPEDIDOFISCAL = new HashSet<ITEMPEDIDOFISCAL>();
            this.PRODUTOS = new HashSet<PRODUTOS>();
        }
    
        [Key]
        [StringLength(2)]
        public string CODIGO { get; set; }
        [Required]
        [StringLength(255)]
        public string DESCRICAO { get; set; }
        /// <summary>
        /// The database computes this value, so it is read back and not written on insert or
        /// update, and the Column attribute fixes its column type as varchar.
        /// </summary>
        [Column(TypeName = "varchar")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [StringLength(32765)]
        public string CODIGODESCRICAO { get; set; }
        [StringLength(10)]
        public string TIPOSALIQUOTANFCE { get; set; }
        [StringLength(10)]
        public string TIPOSALIQUOTACFE { get; set; }
    
        public virtual ICollection<ITEMPEDIDOFISCAL> ITEMPEDIDOFISCAL { get; set; }
        public virtual ICollection<PRODUTOS> PRODUTOS { get; set; }
    }
}
