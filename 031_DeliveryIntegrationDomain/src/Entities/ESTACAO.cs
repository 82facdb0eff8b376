/*
 * Maps a station with a short key, a required name of up to 255 characters, and insert, update and
 * delete dates.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.ESTACAO")]
    public class ESTACAO
    {
        [Key]
        public short CODIGO { get; set; }

        [Required]
        [StringLength(255)]
        public string NOME { get; set; }


        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }
    }
}
