/*
 * Maps a lookup with a description of up to 255 characters, insert, update and delete timestamps,
 * and the DELIVERY rows that reference it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TIPOENTREGA")]
    public class TIPOENTREGA
    {
        /// <summary>
        /// DELIVERY starts as an empty HashSet, so a new type can take deliveries without a null
        /// check.
        /// </summary>
        public TIPOENTREGA()
        {
            this.DELIVERY = new HashSet<DELIVERY>();
        }
    
        [Key]
        public int CODIGO { get; set; }
        [StringLength(255)]
        public string DESCRICAO { get; set; }
        public System.DateTime DATAINSERT { get; set; }
        public Nullable<System.DateTime> DATAUPDATE { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
    
        public virtual ICollection<DELIVERY> DELIVERY { get; set; }
    }
}
