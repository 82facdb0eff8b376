/*
 * Maps a HISTORICOBACKUP record: a required file name of up to 100 characters, the time in
 * DATAHORA, and optional folder, status, version and note strings capped at 255, 20, 20 and 255
 * characters.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.HISTORICOBACKUP")]
    public class HISTORICOBACKUP
    {
        [Key]
        public int CODIGO { get; set; }

        [Required]
        [StringLength(100)]
        public string ARQUIVO { get; set; }

        public DateTime DATAHORA { get; set; }

        [StringLength(255)]
        public string PASTA { get; set; }

        [StringLength(20)]
        public string STATUS { get; set; }

        [StringLength(20)]
        public string VERSAO { get; set; }

        [StringLength(255)]
        public string OBSERVACAO { get; set; }

        public HISTORICOBACKUP()
        {
        }
    }
}
