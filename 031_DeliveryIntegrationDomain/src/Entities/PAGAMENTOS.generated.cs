/*
 * Entity Framework mapping of one row of the Firebird.PAGAMENTOS table. The class is declared
 * partial, so other declarations of PAGAMENTOS in the same namespace and assembly merge into it.
 * Most columns are nullable codes, amounts and dates. Six navigation properties, each bound by a
 * ForeignKey attribute to one of those codes, reach CAIXA, CONTACORRENTE, FORMASPAGAMENTO,
 * OPERADORACARTAO, PEDIDOS and POS.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.PAGAMENTOS")]
    public partial class PAGAMENTOS
    {
        public PAGAMENTOS()
        {
        }
    
        [Key]
        public int CODIGO { get; set; }
        public Nullable<int> CODIGOPEDIDO { get; set; }
        public Nullable<int> CODIGOFORMAPAGAMENTO { get; set; }
        public Nullable<decimal> VALOR { get; set; }
        public Nullable<System.DateTime> DATAPAGAMENTO { get; set; }
        public Nullable<int> CODIGOCONTATO { get; set; }
        public Nullable<int> CODIGOCAIXA { get; set; }
        /// <summary>
        /// Unlike the other codes, this one is a non-nullable int, so every row carries a value,
        /// which is 0 if it is never set.
        /// </summary>
        public int CODIGOCATEGORIACONTAS { get; set; }
        public Nullable<int> CODIGOCONTACORRENTE { get; set; }
        /// <summary>
        /// This nullable short already takes the name OPERADORACARTAO, so the navigation bound to
        /// it below is called OPERADORACARTAO1.
        /// </summary>
        public Nullable<short> OPERADORACARTAO { get; set; }
        [StringLength(20)]
        public string NUMEROAUTORIZACAOCARTAO { get; set; }
        [StringLength(255)]
        public string OBSERVACAO { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
        public Nullable<System.DateTime> DATACREDITO { get; set; }
        /// <summary>
        /// A non-nullable decimal, so it defaults to 0 rather than null when not set.
        /// </summary>
        public decimal PERCENTUALTAXA { get; set; }
        public Nullable<int> CODSOLICPAGAMENTOFISCAL { get; set; }
        public Nullable<long> NSUTRANSACAO { get; set; }
        public Nullable<short> NROPARCELA { get; set; }
        [StringLength(255)]
        public string ADQUIRENTEMFE { get; set; }
        [StringLength(10)]
        public string BANDEIRAMFE { get; set; }
        public Nullable<short> VERSAOREG { get; set; }
        public Nullable<short> VERSAOSINC { get; set; }
        public Nullable<long> CODTEFTRANPAYGO { get; set; }
        public Nullable<decimal> VALORTROCO { get; set; }

        public short? CODIGOCREDENCIADORACARTAO { get; set; }

        public short? CODIGOESTACAO { get; set; }

        public int? CODIGOPOS { get; set; }

        public int? CODSOLICPAGAMENTO { get; set; }

        [StringLength(1)]
        public string INTEGRADOAUTOMACAO { get; set; }

        [StringLength(1)]
        public string PREPAGO { get; set; }

        /// <summary>
        /// Each ForeignKey here names a nullable code, so every one of these relationships is
        /// optional and its navigation may be null.
        /// </summary>
        [ForeignKey("CODIGOCAIXA")]
        public virtual CAIXA CAIXA { get; set; }

        [ForeignKey("CODIGOCONTACORRENTE")]
        public virtual CONTACORRENTE CONTACORRENTE1 { get; set; }

        [ForeignKey("CODIGOFORMAPAGAMENTO")]
        public virtual FORMASPAGAMENTO FORMASPAGAMENTO { get; set; }

        [ForeignKey("OPERADORACARTAO")]
        public virtual OPERADORACARTAO OPERADORACARTAO1 { get; set; }

        [ForeignKey("CODIGOPEDIDO")]
        public virtual PEDIDOS PEDIDOS { get; set; }

        [ForeignKey("CODIGOPOS")]
        public virtual POS POS { get; set; }
    }
}
