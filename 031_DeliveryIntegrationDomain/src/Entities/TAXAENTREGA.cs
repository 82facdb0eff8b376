/*
 * Maps a delivery fee with its value, an estimated time in minutes, a discontinued flag and a
 * temporary pause window. It also links to the contacts and deliveries that reference it, and to
 * the postal-code range rows and ordered polygon points tied to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TAXAENTREGA")]
    public class TAXAENTREGA
    {
        /// <summary>
        /// All four collections start empty, so a new fee can be given ranges, points and links
        /// before saving.
        /// </summary>
        public TAXAENTREGA()
        {
            this.CONTATOS = new HashSet<CONTATOS>();
            this.DELIVERY = new HashSet<DELIVERY>();
            this.TAXAENTREGAPOLIGONO = new HashSet<TAXAENTREGAPOLIGONO>();
            this.TAXAENTREGACEP = new HashSet<TAXAENTREGACEP>();
        }
    
        [Key]
        public int CODIGO { get; set; }
        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }
        public decimal VALOR { get; set; }
        [Required]
        [StringLength(1)]
        public string DESCONTINUADO { get; set; }
        public Nullable<int> TEMPOESTIMADOMINUTOS { get; set; }
        public System.DateTime DATAINSERT { get; set; }
        public Nullable<System.DateTime> DATAUPDATE { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
        public Nullable<short> VERSAOREG { get; set; }
        public Nullable<short> VERSAOSINC { get; set; }
    
        public virtual ICollection<CONTATOS> CONTATOS { get; set; }
        public virtual ICollection<DELIVERY> DELIVERY { get; set; }
        public virtual ICollection<TAXAENTREGAPOLIGONO> TAXAENTREGAPOLIGONO { get; set; }
        public virtual ICollection<TAXAENTREGACEP> TAXAENTREGACEP { get; set; }

        /// <summary>
        /// The start and end of the pause are separately nullable, and this class does not require
        /// them to be set together.
        /// </summary>
        public DateTime? PAUSATEMPORARIAINICIO { get; set; }

        public DateTime? PAUSATEMPORARIAFIM { get; set; }
    }
}
