/*
 * Holds settings as rows of GRUPO, PARAMETRO and VALOR, with insert, update and delete timestamps.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TEFCONFIG")]
    public class TEFCONFIG
    {
        [Key]
        public int CODIGO { get; set; }
        /// <summary>
        /// Only GRUPO is required, while PARAMETRO and VALOR may be null, and VALOR can be up to
        /// 400 characters.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string GRUPO { get; set; }
        [StringLength(50)]
        public string PARAMETRO { get; set; }
        [StringLength(400)]
        public string VALOR { get; set; }
        public DateTime DATAINSERT { get; set; }
        public DateTime? DATAUPDATE { get; set; }
        public DateTime? DATADELETE { get; set; }
    }
}
