/*
 * Maps a lookup of tax regimes keyed by a short code, with a required name of up to 255 characters
 * and the CONFIGNFCE rows that point at it, which the constructor starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.REGIMETRIBUTARIO")]
    public class REGIMETRIBUTARIO
    {
        public REGIMETRIBUTARIO()
        {
            this.CONFIGNFCE = new HashSet<CONFIGNFCE>();
        }
    
        [Key]
        public short CODIGO { get; set; }
        [Required]
        [StringLength(255)]
        public string NOME { get; set; }
    
        public virtual ICollection<CONFIGNFCE> CONFIGNFCE { get; set; }
    }
}
