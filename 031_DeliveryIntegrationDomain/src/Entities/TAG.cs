/*
 * Maps a tag with a required description and color, insert, update and delete timestamps, and the
 * CONTATOTAG rows that reference it. The class also holds one string constant.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TAG")]
    public class TAG
    {
        /// <summary>
        /// PEDIDOS.TAG of an order closed by the store front (FrenteLojaDot) with the fiscal configuration active.
        /// </summary>
        public const string MStoreFinalizado = "M-CP";

        /// <summary>
        /// Starts CONTATOTAG as an empty HashSet, so a new tag can take links at once.
        /// </summary>
        public TAG()
        {
            this.CONTATOTAG = new HashSet<CONTATOTAG>();
        }
    
        [Key]
        public int CODIGO { get; set; }
        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }
        [Required]
        [StringLength(20)]
        public string COR { get; set; }
        public System.DateTime DATAINSERT { get; set; }
        public Nullable<System.DateTime> DATAUPDATE { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
    
        public virtual ICollection<CONTATOTAG> CONTATOTAG { get; set; }
    }
}
