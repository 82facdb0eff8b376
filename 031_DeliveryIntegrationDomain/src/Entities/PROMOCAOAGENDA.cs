/*
 * Maps one scheduled window of a promotion, a DIASEMANA value plus start and end times, tied to
 * its promotion by CODIGOPROMOCAO.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.PROMOCAOAGENDA")]
    public class PROMOCAOAGENDA
    {
        [Key]
        public int CODIGO { get; set; }
        public int CODIGOPROMOCAO { get; set; }
        public int DIASEMANA { get; set; }
        /// <summary>
        /// Both times are TimeSpan values, so they carry a time of day with no date attached.
        /// </summary>
        public System.TimeSpan HORAINICIO { get; set; }
        public System.TimeSpan HORAFIM { get; set; }
        public System.DateTime DATAINSERT { get; set; }
        public Nullable<System.DateTime> DATAUPDATE { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
        public Nullable<short> VERSAOREG { get; set; }
        public Nullable<short> VERSAOSINC { get; set; }
    
        public virtual PROMOCAO PROMOCAO { get; set; }
    }
}
