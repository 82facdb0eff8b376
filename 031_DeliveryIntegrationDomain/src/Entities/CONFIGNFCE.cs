using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONFIGNFCE")]
    public partial class CONFIGNFCE
    {
        public short UTILIZANFCE { get; set; }

        public short AMBIENTE { get; set; }

        public short REGIMETRIBUTARIO { get; set; }

        [StringLength(14)]
        public string CNPJCREDENCIADORACARTAO { get; set; }

        [StringLength(50)]
        public string ENDERECOSERVIDOR { get; set; }

        [StringLength(4)]
        public string PORTASERVIDOR { get; set; }

        public short MODELODOCUMENTOFISCAL { get; set; }

        /// <summary>
        /// Limited to 344 characters, which is the maximum column width the mapping enforces.
        /// </summary>
        [StringLength(344)]
        public string ASSINATURAAPLICATIVO { get; set; }

        public short? CREDENCIADORACARTAO { get; set; }

        /// <summary>
        /// Date-only column, so the time part is dropped.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? DATAINICIALUSO { get; set; }

        public int? VERSAOSAT { get; set; }

        public short HABILITAITEMGORJETA { get; set; }

        /// <summary>
        /// Non-nullable int, so it reads as 0 when not set in code.
        /// </summary>
        public int LIMITEPERCENTUALGORJETA { get; set; }

        public int? PRODUTOGORJETA { get; set; }

        public int? PRODUTOGORJETAEXCEDENTE { get; set; }

        [StringLength(36)]
        public string CHAVEACESSOVALIDADOR { get; set; }

        public short FUSOHORARIOAUTOMATICO { get; set; }

        [Key]
        public short CODIGO { get; set; }

        public short UTILIZANFE { get; set; }

        public short AMBIENTENFE { get; set; }

        [StringLength(14)]
        public string CNPJESCRITORIOCONTABIL { get; set; }

        public DateTime? ULTIMAATUALIZACAONEVERSTOP { get; set; }
        /// <summary>
        /// The two PRODUTOS navigations match PRODUTOGORJETA and PRODUTOGORJETAEXCEDENTE; the
        /// numeric suffix tells them apart.
        /// </summary>
        public virtual CREDENCIADORACARTAO CREDENCIADORACARTAO1 { get; set; }

        public virtual PRODUTOS PRODUTOS { get; set; }

        public virtual PRODUTOS PRODUTOS1 { get; set; }

        public virtual REGIMETRIBUTARIO REGIMETRIBUTARIO1 { get; set; }

        public virtual VERSAOSAT VERSAOSAT1 { get; set; }

        public string CSCID { get; set; }

        public string CSCTOKEN { get; set; }

        [StringLength(1)]
        public string EMITENFAUTOMATICO { get; set; }

        public short EMITENFVIACOMPONENTE { get; set; }

        public short? FORMACALCICMSDESON { get; set; }

        [StringLength(1)]
        public string GRAVACPFCNPJPEDIDO { get; set; }

        public string INFORMACAOCOMPLEMENTARNF { get; set; }
    }
}
