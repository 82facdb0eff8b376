/*
 * Stores one named setting, PARAMETRO, for a provider and an optional sub-provider. Its text VALOR
 * may hold up to 8000 characters, and the row keeps insert, update and delete dates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DeliveryIntegration.Domain.Entities
{
    [Table("DELIVERYHUBCONFIG")]
    public class DELIVERYHUBCONFIG
    {
        public DELIVERYHUBCONFIG()
        {
        }

        [Key]
        public int ID { get; set; }

        public short PROVIDERID { get; set; }

        /// <summary>
        /// This field is nullable, so a row may name a provider with no sub-provider.
        /// </summary>
        public short? SUBPROVIDERID { get; set; }

        [Required]
        [StringLength(50)]
        public string PARAMETRO { get; set; }

        [StringLength(8000)]
        public string VALOR { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }
    }
}
