/*
 * One weekly time slot for a coupon, made of a weekday, a start time and an end time. DIASEMANA
 * uses the same numbering as System.DayOfWeek, so (int)date.DayOfWeek can be compared with it
 * directly.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.CUPOMAGENDA")]
    public class CUPOMAGENDA
    {
        public CUPOMAGENDA()
        {
        }

        [Key]
        public int CODIGO { get; set; }

        public int CODIGOCUPOM { get; set; }

        /// <summary>
        /// 0 Domingo - 6 Sabado
        /// </summary>
        public int DIASEMANA { get; set; }

        /// <summary>
        /// HORAINICIO and HORAFIM are TimeSpan values, meaning times of day such as 18:00 with no
        /// date attached.
        /// </summary>
        public TimeSpan HORAINICIO { get; set; }

        public TimeSpan HORAFIM { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public virtual CUPOM CUPOM { get; set; }
    }
}
