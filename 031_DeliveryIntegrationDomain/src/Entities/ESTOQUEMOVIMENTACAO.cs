/*
 * Logs one stock movement for a product detail. It stores the quantities before, moved and after,
 * a purchase value, a one-character type and a note. It may also point to an order item, a user,
 * and another movement through CODIGOMOVIMENTACAOESTORNO.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.ESTOQUEMOVIMENTACAO")]
    public class ESTOQUEMOVIMENTACAO
    {
        [Key]
        public int CODIGO { get; set; }


        public int CODIGOPRODUTODETALHE { get; set; }
        /// <summary>
        /// This field is nullable, so a movement does not have to be tied to an order item.
        /// </summary>
        public int? CODIGOITEMPEDIDO { get; set; }

        public int? CODIGOUSUARIO { get; set; }

        /// <summary>
        /// The quantities are nullable decimals, so fractional amounts fit and any of the three may
        /// be absent.
        /// </summary>
        public decimal? QTDINICIAL { get; set; }

        public decimal? QTD { get; set; }

        public decimal? QTDFINAL { get; set; }

        public decimal? VALORCOMPRA { get; set; }

        [StringLength(1)]
        public string TIPO { get; set; }

        [StringLength(255)]
        public string OBSERVACAO { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public virtual ITENSPEDIDO ITENSPEDIDO { get; set; }

        public virtual PRODUTODETALHE PRODUTODETALHE { get; set; }

        public virtual USUARIOS USUARIOS { get; set; }

        public int? CODIGOMOVIMENTACAOESTORNO { get; set; }
    }
}
