/*
 * Entity for a WIZARD row that links a product-detail code to one WIZARDPERGUNTAS question, with
 * an Int16 ORDEM and insert, update and delete timestamps. The ForeignKey attributes pair
 * CODIGOWIZARDPERGUNTA with the WIZARDPERGUNTAS navigation and CODIGOPRODUTODETALHE with
 * PRODUTODETALHEWIZARD. PRODUTODETALHE is NotMapped, so the context neither loads nor saves it,
 * and any value it holds is set by other code.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("WIZARD")]
    public class WIZARD
    {
        [Key]
        public Int32 CODIGO { get; set; }
        public string CODIGOGUID { get; set; } = null!;
        public Int32 CODIGOPRODUTODETALHE { get; set; }
        [ForeignKey("WIZARDPERGUNTAS")]
        public Int32 CODIGOWIZARDPERGUNTA { get; set; }
        public DateTime DATAINSERT { get; set; }
        public DateTime? DATAUPDATE { get; set; }
        public DateTime? DATADELETE { get; set; }
        public Int16 ORDEM { get; set; }
        public virtual WIZARDPERGUNTAS WIZARDPERGUNTAS { get; set; } = null!;
        [NotMapped]
        public virtual PRODUTODETALHE? PRODUTODETALHE { get; set; }

        [ForeignKey("CODIGOPRODUTODETALHE")]
        public virtual PRODUTODETALHEWIZARD PRODUTODETALHEWIZARD { get; set; }
    }
}
