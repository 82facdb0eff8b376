/*
 * Maps a FUNCAO row: a required description of up to 50 characters, a required ESCOPO of up to 20,
 * insert, update and delete times, and the CONTATOFUNCAO rows linked to it, which the constructor
 * starts as an empty set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.FUNCAO")]
    public class FUNCAO
    {
        public FUNCAO()
        {
            CONTATOFUNCAO = new HashSet<CONTATOFUNCAO>();
        }

        [Key]
        public int CODIGO { get; set; }

        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }

        [Required]
        [StringLength(20)]
        public string ESCOPO { get; set; }

        /// <summary>
        /// Non-nullable, so a new instance holds DateTime.MinValue here until the caller sets it.
        /// </summary>
        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public virtual ICollection<CONTATOFUNCAO> CONTATOFUNCAO { get; set; }
    }
}
