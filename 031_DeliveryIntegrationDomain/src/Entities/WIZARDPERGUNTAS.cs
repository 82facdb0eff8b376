/*
 * Entity for a WIZARDPERGUNTAS question: a required DESCRICAO of up to 80 characters, Int16 bounds
 * on the number of answers, decimal bounds on item quantity, and timestamps. Its WIZARD and
 * WIZARDOPCOES collections are the inverse side of the foreign keys that those entities declare on
 * CODIGOWIZARDPERGUNTA.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("WIZARDPERGUNTAS")]
    public partial class WIZARDPERGUNTAS
    {
        /// <summary>
        /// Both collections start as empty HashSets, so a new question can take child links and
        /// options without null checks; adding the same instance twice keeps one entry.
        /// </summary>
        public WIZARDPERGUNTAS()
        {
            WIZARD = new HashSet<WIZARD>();
            WIZARDOPCOES = new HashSet<WIZARDOPCOES>();
        }
        [Key]
        public Int32 CODIGO { get; set; }
        public string CODIGOGUID { get; set; } = null!;
        [Required]
        [StringLength(80)]
        public string DESCRICAO { get; set; } = null!;
        public Int16 QTDRESPOSTASMIN { get; set; }
        public Int16 QTDRESPOSTASMAX { get; set; }
        public Decimal QTDITENSMIN { get; set; }
        public Decimal QTDITENSMAX { get; set; }
        public DateTime DATAINSERT { get; set; }
        public DateTime? DATAUPDATE { get; set; }
        public DateTime? DATADELETE { get; set; }
        public virtual ICollection<WIZARD> WIZARD { get; set; }
        public virtual ICollection<WIZARDOPCOES> WIZARDOPCOES { get; set; }
        /// <summary>
        /// Cor da pergunta na tela, só em memória (não está no banco).
        /// </summary>
        [NotMapped]
        public string ColorName { get; set; } = "White";
    }
}
