/*
 * Maps one row of the FORMASPAGAMENTO table: an integer key, a required description of at most 30
 * characters, short and integer code columns, a nullable deletion time and a collection of
 * FORMAPAGAMENTOPRAZO rows.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("FORMASPAGAMENTO")]
    public class FORMASPAGAMENTO
    {
        public FORMASPAGAMENTO()
        {
        }

        [Key]
        public int CODIGO { get; set; }

        [Required]
        [StringLength(30)]
        public string DESCRICAO { get; set; }

        public short ATIVO { get; set; }
        public int CODIGOFISCAL { get; set; }

        public DateTime? DATADELETE { get; set; }

        public short ONLINE { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public short? SISTEMA { get; set; }

        public short? CODIGOCREDENCIADORACARTAO { get; set; }

        /// <summary>
        /// The constructor does not create this collection, so it is null on a new instance; assign
        /// a set before adding to it.
        /// </summary>
        public virtual ICollection<FORMAPAGAMENTOPRAZO> FORMAPAGAMENTOPRAZO { get; set; }
    }
}
