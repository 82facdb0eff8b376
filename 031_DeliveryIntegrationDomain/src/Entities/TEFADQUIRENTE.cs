/*
 * Maps a row with a required SIGLA of up to 100 characters, a CNPJ string, an optional short
 * CODCREDENCIADORACARTAO, and insert, update and delete timestamps.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TEFADQUIRENTE")]
    public class TEFADQUIRENTE
    {
        [Key]
        public int CODIGO { get; set; }
        [Required]
        [StringLength(100)]
        public string SIGLA { get; set; }
        public DateTime DATAINSERT { get; set; }
        public DateTime? DATAUPDATE { get; set; }
        public DateTime? DATADELETE { get; set; }

        /// <summary>
        /// Has no StringLength, so no length limit is declared for it in this class.
        /// </summary>
        public string CNPJ { get; set; }

        public short? CODCREDENCIADORACARTAO { get; set; }
    }
}
