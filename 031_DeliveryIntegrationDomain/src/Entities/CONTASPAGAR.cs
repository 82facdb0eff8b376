/*
 * Maps Firebird.CONTASPAGAR rows keyed by CODIGO, one per PARCELA out of TOTALPARCELAS. Each holds
 * DATAVENCIMENTO, VALOR and optional payment fields, and links to a category code that is always
 * present, plus an optional supplier and bank account. The amounts are stored as given, and the
 * entity computes nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONTASPAGAR")]
    public partial class CONTASPAGAR
    {
        public CONTASPAGAR()
        {
            CAIXAOPERACAO = new HashSet<CAIXAOPERACAO>();
        }

        [Key]
        public int CODIGO { get; set; }

        public int CODIGOCATEGORIACONTAS { get; set; }

        public int? CODIGOFORNECEDOR { get; set; }

        public int? CODIGOCONTABANCARIA { get; set; }

        [Required]
        [StringLength(80)]
        public string DESCRICAO { get; set; }

        /// <summary>
        /// No check ties PARCELA to TOTALPARCELAS, so the class accepts a value such as PARCELA 4
        /// of TOTALPARCELAS 3.
        /// </summary>
        public int PARCELA { get; set; }

        public int TOTALPARCELAS { get; set; }

        /// <summary>
        /// A date column keeps only the day, whereas DATACADASTRO below is a full date and time.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime DATAVENCIMENTO { get; set; }

        public decimal VALOR { get; set; }

        [Column(TypeName = "date")]
        public DateTime? DATAPAGAMENTO { get; set; }

        public decimal? DESCONTOS { get; set; }

        public decimal? JUROSMULTA { get; set; }

        /// <summary>
        /// VALORPAGO is not derived from VALOR, DESCONTOS and JUROSMULTA. For VALOR 100 and
        /// DESCONTOS 5, it stays null until it is set.
        /// </summary>
        public decimal? VALORPAGO { get; set; }

        [StringLength(6)]
        public string COMPETENCIA { get; set; }

        public int? CODIGOREFERENCIA { get; set; }

        [StringLength(100)]
        public string OBSERVACAO { get; set; }

        public DateTime DATACADASTRO { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public DateTime? DATADELETE { get; set; }
        
        public virtual ICollection<CAIXAOPERACAO> CAIXAOPERACAO { get; set; }

        public virtual CATEGORIACONTAS CATEGORIACONTAS { get; set; }

        public virtual CONTASBANCARIAS CONTASBANCARIAS { get; set; }

        public virtual FORNECEDORES FORNECEDORES { get; set; }
    }
}
