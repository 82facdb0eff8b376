/*
 * Maps the link between a promotion and one product detail, with an optional promotional value and
 * a TIPO string, holding a foreign-key field and a navigation property for each end.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.PROMOCAOPRODUTODETALHE")]
    public class PROMOCAOPRODUTODETALHE
    {
        [Key]
        public int CODIGO { get; set; }
        public int CODIGOPROMOCAO { get; set; }
        public int CODIGOPRODUTODETALHE { get; set; }
        public Nullable<decimal> VALORQTDPROMOCIONAL { get; set; }
        public System.DateTime DATAINSERT { get; set; }
        public Nullable<System.DateTime> DATAUPDATE { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
        public Nullable<short> VERSAOREG { get; set; }
        public Nullable<short> VERSAOSINC { get; set; }
    
        public virtual PRODUTODETALHE PRODUTODETALHE { get; set; }
        public virtual PROMOCAO PROMOCAO { get; set; }

        /// <summary>
        /// Has no StringLength, so no length limit is declared or validated for it in this class.
        /// </summary>
        public string TIPO { get; set; }
    }
}
