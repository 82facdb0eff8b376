/*
 * Maps a status lookup keyed by a short code with a required description, which both NFCE and NFE
 * records reference. The constructor starts both collections empty, so a new status can take
 * documents without a null check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.SITUACAONFCE")]
    public class SITUACAONFCE
    {
        public SITUACAONFCE()
        {
            this.NFCE = new HashSet<NFCE>();
            this.NFE = new HashSet<NFE>();
        }
    
        [Key]
        public short CODIGO { get; set; }
        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }
    
        public virtual ICollection<NFCE> NFCE { get; set; }
        public virtual ICollection<NFE> NFE { get; set; }
    }
}
