/*
 * Defines a label with a description, a one-character type, a display order and a GUID code stored
 * as text. The label is linked to products, complements, observations and product-complement
 * links.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.ETIQUETAS")]
    public class ETIQUETAS
    {
        /// <summary>
        /// All four collections start empty, so related items can be added without null checks.
        /// </summary>
        public ETIQUETAS()
        {
            this.PRODUTOCOMPLEMENTOETIQUETA = new HashSet<PRODUTOCOMPLEMENTOETIQUETA>();
            this.PRODUTOS = new HashSet<PRODUTOS>();
            this.COMPLEMENTOS = new HashSet<COMPLEMENTOS>();
            this.OBSERVACOES = new HashSet<OBSERVACOES>();
        }

        [Key]
        public int CODIGO { get; set; }

        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }

        /// <summary>
        /// This is a date-only column, so the time of deletion is not kept.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? DATADELETE { get; set; }

        [Required]
        [StringLength(1)]
        public string TIPO { get; set; }

        /// <summary>
        /// ORDEM is a short, so its values run from -32768 to 32767.
        /// </summary>
        public short ORDEM { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public string CODIGOGUID { get; set; }

        public virtual ICollection<PRODUTOCOMPLEMENTOETIQUETA> PRODUTOCOMPLEMENTOETIQUETA { get; set; }

        public virtual ICollection<PRODUTOS> PRODUTOS { get; set; }

        public virtual ICollection<COMPLEMENTOS> COMPLEMENTOS { get; set; }

        public virtual ICollection<OBSERVACOES> OBSERVACOES { get; set; }
    }
}
