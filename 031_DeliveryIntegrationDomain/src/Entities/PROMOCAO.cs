/*
 * Maps a promotion row and links it to its weekly schedule entries, its product-detail entries and
 * the order items that reference it, through three child collections. The other promotion entity
 * classes point back to it through CODIGOPROMOCAO and a PROMOCAO navigation property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.PROMOCAO")]
    public class PROMOCAO
    {
        /// <summary>
        /// Each collection starts as an empty HashSet, so a new promotion can take children without
        /// a null check.
        /// </summary>
        public PROMOCAO()
        {
            this.PROMOCAOAGENDA = new HashSet<PROMOCAOAGENDA>();
            this.PROMOCAOPRODUTODETALHE = new HashSet<PROMOCAOPRODUTODETALHE>();
            this.ITENSPEDIDO = new HashSet<ITENSPEDIDO>();
        }
    
        [Key]
        public int CODIGO { get; set; }
        [StringLength(255)]
        public string NOME { get; set; }
        [StringLength(20)]
        public string TIPO { get; set; }
        [StringLength(20)]
        public string STATUS { get; set; }
        public System.DateTime DATAINSERT { get; set; }
        public Nullable<System.DateTime> DATAUPDATE { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
        public Nullable<short> VERSAOREG { get; set; }
        public Nullable<short> VERSAOSINC { get; set; }
    
        public virtual ICollection<PROMOCAOAGENDA> PROMOCAOAGENDA { get; set; }
        public virtual ICollection<PROMOCAOPRODUTODETALHE> PROMOCAOPRODUTODETALHE { get; set; }
        public virtual ICollection<ITENSPEDIDO> ITENSPEDIDO { get; set; }

        /// <summary>
        /// These flags are nullable, so null is a third state beside true and false, and code
        /// reading them must choose how null is treated.
        /// </summary>
        public bool? CARDAPIODIGITAL { get; set; }

        public bool? COMANDAMOBILE { get; set; }

        public bool? DESKTOP { get; set; }

        public bool? MELDANIA { get; set; }
    }
}
