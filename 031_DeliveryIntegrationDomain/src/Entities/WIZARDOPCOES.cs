/*
 * Entity for a WIZARDOPCOES row: one option that belongs to a WIZARDPERGUNTAS question through
 * CODIGOWIZARDPERGUNTA. It carries decimal QTDMIN, QTDMAX and MULTIPLODE, a nullable PRECOPROMO
 * and timestamps. Each ForeignKey attribute ties a key to its navigation, and the class is
 * partial, so other declarations may add members.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("WIZARDOPCOES")]
    public partial class WIZARDOPCOES
    {
        [Key]
        public Int32 CODIGO { get; set; }
        public string CODIGOGUID { get; set; } = null!;
        [ForeignKey("WIZARDPERGUNTAS")]
        public Int32 CODIGOWIZARDPERGUNTA { get; set; }
        public Int32? CODIGOPRODUTODETALHE { get; set; }
        [StringLength(40)]
        public string OBSERVACAO { get; set; } = null!;
        [StringLength(40)]
        public string OBSERVACAOCUPOM { get; set; } = null!;
        public Decimal QTDMIN { get; set; }
        public Decimal QTDMAX { get; set; }
        public Decimal MULTIPLODE { get; set; }
        public Decimal? PRECOPROMO { get; set; }
        [StringLength(255)]
        public string DESCRICAO { get; set; } = null!;
        public DateTime DATAINSERT { get; set; }
        public DateTime? DATAUPDATE { get; set; }
        public DateTime? DATADELETE { get; set; }
        /// <summary>
        /// CODIGOPRODUTODETALHE is nullable, so for an option with no product detail this
        /// navigation stays null; the null! initializer only silences the compiler, so check the
        /// value before dereferencing it.
        /// </summary>
        [ForeignKey("CODIGOPRODUTODETALHE")]
        public virtual PRODUTODETALHE PRODUTODETALHE { get; set; } = null!;
        public virtual WIZARDPERGUNTAS WIZARDPERGUNTAS { get; set; } = null!;
    }
}
