/*
 * Maps Firebird.CONFIGURACAO as a parameter table: each row is found by its PARAMETRO name and
 * holds an optional string VALOR along with a required DESCRICAO, TIPO and GRUPO.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONFIGURACAO")]
    public partial class CONFIGURACAO
    {
        [Key]
        [StringLength(50)]
        public string PARAMETRO { get; set; }

        [Required]
        [StringLength(255)]
        public string DESCRICAO { get; set; }

        [StringLength(400)]
        public string VALOR { get; set; }

        [Required]
        [StringLength(20)]
        public string TIPO { get; set; }

        [Required]
        [StringLength(20)]
        public string GRUPO { get; set; }

        /// <summary>
        /// Non-nullable, so a row built without setting this value carries DateTime.MinValue.
        /// </summary>
        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }
    }
}
