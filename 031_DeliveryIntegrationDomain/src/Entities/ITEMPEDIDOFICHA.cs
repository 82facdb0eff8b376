/*
 * Maps an ITEMPEDIDOFICHA row linking one ITENSPEDIDO, one PRODUTODETALHE and one collaborator
 * typed as CONTATOS, with insert, update and delete times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.ITEMPEDIDOFICHA")]
    public class ITEMPEDIDOFICHA
    {
        public ITEMPEDIDOFICHA()
        {
        }

        [Key]
        public int CODIGO { get; set; }

        /// <summary>
        /// The three codes are non-nullable, so each row must name an item, a product detail and a
        /// collaborator; a new instance holds 0 in each until set.
        /// </summary>
        public int CODIGOITEMPEDIDO { get; set; }

        public int CODIGOPRODUTODETALHE { get; set; }

        public int CODIGOCOLABORADOR { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public virtual ITENSPEDIDO ITENSPEDIDO { get; set; }

        public virtual PRODUTODETALHE PRODUTODETALHE { get; set; }

        public virtual CONTATOS COLABORADOR { get; set; }
    }
}
