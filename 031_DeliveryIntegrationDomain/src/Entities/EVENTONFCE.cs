/*
 * Records one NFC-e event: a local date and time, a status code and a required reason of up to 255
 * characters. It stores a numeric NFCE column and a navigation NFCE1 to the NFCE entity.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.EVENTONFCE")]
    public class EVENTONFCE
    {
        [Key]
        public long CODIGO { get; set; }

        public DateTime DATAHORALOCAL { get; set; }

        public long NFCE { get; set; }

        public short CODIGOSTATUS { get; set; }

        [Required]
        [StringLength(255)]
        public string MOTIVO { get; set; }

        public virtual NFCE NFCE1 { get; set; }
    }
}
