/*
 * Entity Framework mapping of one row of the Firebird.PAGAMENTOSPREVISTOS table, holding nullable
 * order, payment-form, payment, user and card codes along with amounts and dates, plus navigations
 * to FORMASPAGAMENTO, PEDIDOS, USUARIOS and OPERADORACARTAO.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.PAGAMENTOSPREVISTOS")]
    public class PAGAMENTOSPREVISTOS
    {
        public PAGAMENTOSPREVISTOS()
        {
        }
    
        [Key]
        public int CODIGO { get; set; }
        public Nullable<int> CODIGOPEDIDO { get; set; }
        public Nullable<int> CODIGOFORMAPAGAMENTO { get; set; }
        public Nullable<int> CODIGOPAGAMENTO { get; set; }
        public Nullable<int> CODIGOUSUARIO { get; set; }
        public Nullable<decimal> VALOR { get; set; }
        public Nullable<decimal> VALORTROCO { get; set; }
        public Nullable<System.DateTime> DATAPAGAMENTO { get; set; }
        /// <summary>
        /// This property holds the name OPERADORACARTAO, so the navigation of that type is named
        /// OPERADORACARTAO1; no ForeignKey attribute in this class binds the two.
        /// </summary>
        public Nullable<short> OPERADORACARTAO { get; set; }
        [StringLength(255)]
        public string OBSERVACAO { get; set; }
        public Nullable<System.DateTime> DATAEFETIVACAO { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
    
        public virtual FORMASPAGAMENTO FORMASPAGAMENTO { get; set; }
        public virtual PEDIDOS PEDIDOS { get; set; }
        public virtual USUARIOS USUARIOS { get; set; }
        public virtual OPERADORACARTAO OPERADORACARTAO1 { get; set; }

        /// <summary>
        /// Typed int? while the same-named property in PAGAMENTOS is short?, so copying a value
        /// from here to there needs an explicit cast.
        /// </summary>
        public int? CODIGOCREDENCIADORACARTAO { get; set; }

        public int? CODIGOUSUARIOCADASTRO { get; set; }

        public string NUMEROAUTORIZACAOCARTAO { get; set; }

        [StringLength(1)]
        public string PREPAGO { get; set; }
    }
}
