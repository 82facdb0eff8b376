/*
 * Gives a term in days and a fee percentage for a payment method and card operator pair. Each row
 * also keeps insert, update and delete dates.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("FORMAPAGAMENTOPRAZO")]
    public class FORMAPAGAMENTOPRAZO
    {

        /// <summary>
        /// The key is the pair of foreign keys, payment method first, so there is at most one row
        /// for each method and operator.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [Required]
        [ForeignKey("FORMASPAGAMENTO")]
        public int CODIGOFORMAPAGAMENTO { get; set; }

        /// <summary>
        /// These navigations are not virtual, so Entity Framework cannot lazy-load them. They must
        /// be loaded explicitly, for example with Include.
        /// </summary>
        public FORMASPAGAMENTO FORMASPAGAMENTO { get; set; }

        [Key]
        [Column(Order = 1)]
        [Required]
        [ForeignKey("OPERADORACARTAO")]
        public short CODIGOOPERADORACARTAO { get; set; }


        public OPERADORACARTAO OPERADORACARTAO { get; set; }

        public int PRAZODIAS { get; set; }

        public decimal PERCENTUALTAXA { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }
    }
}
