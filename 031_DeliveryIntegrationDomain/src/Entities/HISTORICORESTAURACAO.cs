/*
 * Maps a HISTORICORESTAURACAO record: its insert time, an optional note of up to 255 characters,
 * and a JSON string with no length attribute.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.HISTORICORESTAURACAO")]
    public class HISTORICORESTAURACAO
    {
        public HISTORICORESTAURACAO()
        {
        }

        [Key]
        public int CODIGO { get; set; }

        public DateTime DATAINSERT { get; set; }

        [StringLength(255)]
        public string OBSERVACAO { get; set; }

        public string JSON { get; set; }
    }
}
