/*
 * Maps a status lookup keyed by a code of up to three characters, with a required TIPO, a
 * description, and the CONFIGICMS and ITEMPEDIDOFISCAL rows that reference it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.SITUACAOTRIBUTARIA")]
    public class SITUACAOTRIBUTARIA
    {
        public SITUACAOTRIBUTARIA()
        {
            this.CONFIGICMS = new HashSet<CONFIGICMS>();
            this.ITEMPEDIDOFISCAL = new HashSet<ITEMPEDIDOFISCAL>();
        }
    
        [Key]
        [StringLength(3)]
        public string CODIGO { get; set; }
        [Required]
        [StringLength(5)]
        public string TIPO { get; set; }
        [StringLength(255)]
        public string DESCRICAO { get; set; }
        /// <summary>
        /// The database fills this value and it is read back rather than written, and its 258 limit
        /// equals CODIGO's 3 plus DESCRICAO's 255.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [StringLength(258)]
        public string CODIGODESCRICAO { get; set; }
    
        public virtual ICollection<CONFIGICMS> CONFIGICMS { get; set; }
        public virtual ICollection<ITEMPEDIDOFISCAL> ITEMPEDIDOFISCAL { get; set; }
    }
}
