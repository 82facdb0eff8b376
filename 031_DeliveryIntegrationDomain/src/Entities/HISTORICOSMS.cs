/*
 * Maps a HISTORICOSMS record: a required status of up to 30 characters, an optional message and
 * file name, insert, update and delete times, and a TELEFONES string.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.HISTORICOSMS")]
    public class HISTORICOSMS
    {
        [Key]
        public int CODIGO { get; set; }

        [Required]
        [StringLength(30)]
        public string STATUS { get; set; }

        [StringLength(255)]
        public string MENSAGEM { get; set; }

        [StringLength(255)]
        public string FILENAME { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        /// <summary>
        /// Capped at 30000 characters, far above the 255 used by MENSAGEM and FILENAME.
        /// </summary>
        [StringLength(30000)]
        public string TELEFONES { get; set; }

        public HISTORICOSMS()
        {
        }
    }
}
