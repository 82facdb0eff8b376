/*
 * Maps a lookup of required version strings of up to ten characters. Each one is referenced by
 * CONFIGNFCE rows, which the constructor starts as an empty set.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.VERSAOSAT")]
    public class VERSAOSAT
    {
        public VERSAOSAT()
        {
            this.CONFIGNFCE = new HashSet<CONFIGNFCE>();
        }
    
        [Key]
        public int CODIGO { get; set; }
        [Required]
        [StringLength(10)]
        public string VERSAO { get; set; }
    
        public virtual ICollection<CONFIGNFCE> CONFIGNFCE { get; set; }
    }
}
