/*
 * Maps a lookup keyed by a short code with an optional name of up to 255 characters, referenced by
 * PEDIDOS and NFE rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TIPODOCUMENTODESTINATARIO")]
    public class TIPODOCUMENTODESTINATARIO
    {
        [Key]
        public short CODIGO { get; set; }
        [StringLength(255)]
        public string NOME { get; set; }
    
        /// <summary>
        /// No constructor fills these collections, so on a new instance they stay null until set.
        /// </summary>
        public virtual ICollection<PEDIDOS> PEDIDOS { get; set; }
        public virtual ICollection<NFE> NFE { get; set; }
    }
}
