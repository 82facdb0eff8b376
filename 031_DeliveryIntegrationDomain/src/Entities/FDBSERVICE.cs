/*
 * Logs service status entries. Each entry holds a new IP, host and path, a note, and insert and
 * update timestamps.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.FDBSERVICE")]
    public class FDBSERVICE
    {
        [Column(Order = 0)]
        [StringLength(20)]
        public string STATUSFDB { get; set; }

        [Column(Order = 1)]
        [StringLength(20)]
        public string NOVOIP { get; set; }

        [Column(Order = 2)]
        [StringLength(100)]
        public string NOVOHOST { get; set; }

        [Column(Order = 3)]
        [StringLength(255)]
        public string NOVOCAMINHOFDB { get; set; }

        [Column(Order = 4)]
        [StringLength(255)]
        public string OBSERVACAO { get; set; }

        /// <summary>
        /// DATAINSERT is the only key, so two rows saved with the same timestamp would clash. Each
        /// insert needs a distinct value.
        /// </summary>
        [Key]
        [Column(Order = 5)]
        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }
    }
}
