/*
 * Maps a HISTORICOPUSH record of an optional title of up to 100 characters and an optional message
 * of up to 255, with insert, update and delete times, of which only DATAINSERT cannot be null.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.HISTORICOPUSH")]
    public class HISTORICOPUSH
    {
        [Key]
        public int CODIGO { get; set; }

        [StringLength(100)]
        public string TITULO { get; set; }

        [StringLength(255)]
        public string MENSAGEM { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public HISTORICOPUSH()
        {
        }
    }
}
