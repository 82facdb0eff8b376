/*
 * Links a coupon to one product detail by CODIGOCUPOM and CODIGOPRODUTODETALHE. The row has its
 * own surrogate key CODIGO, so nothing in this class stops the same pair from appearing in more
 * than one row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.CUPOMPRODUTODETALHE")]
    public class CUPOMPRODUTODETALHE
    {
        public CUPOMPRODUTODETALHE()
        {
        }

        [Key]
        public int CODIGO { get; set; }

        public int CODIGOCUPOM { get; set; }

        public int CODIGOPRODUTODETALHE { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public virtual PRODUTODETALHE PRODUTODETALHE { get; set; }

        public virtual CUPOM CUPOM { get; set; }
    }
}
