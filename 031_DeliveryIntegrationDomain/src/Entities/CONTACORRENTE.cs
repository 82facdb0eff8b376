/*
 * Maps Firebird.CONTACORRENTE rows for a client, each holding SALDOINICIAL, CREDITO, DEBITO and
 * SALDOFINAL. A row can optionally be tied to a PEDIDOS, PAGAMENTOS or USUARIOS row. It also
 * refers to its own type: CONTACORRENTE2 is a single related row and CONTACORRENTE1 is a
 * collection of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONTACORRENTE")]
    public partial class CONTACORRENTE
    {
        public CONTACORRENTE()
        {
            // Both collections start empty so new instances can be filled without null checks.
            CONTACORRENTE1 = new HashSet<CONTACORRENTE>();
            PAGAMENTOS1 = new HashSet<PAGAMENTOS>();
        }

        [Key]
        public int CODIGO { get; set; }

        public int CODIGOCLIENTE { get; set; }

        public int? CODIGOPEDIDO { get; set; }

        [Required]
        [StringLength(200)]
        public string OBSERVACAO { get; set; }

        public DateTime DATAHORA { get; set; }

        public decimal? SALDOINICIAL { get; set; }

        public decimal? CREDITO { get; set; }

        public decimal? DEBITO { get; set; }

        /// <summary>
        /// Nothing here derives SALDOFINAL. With SALDOINICIAL 50 and CREDITO 10, it stays null
        /// until a caller sets 60 or some other value.
        /// </summary>
        public decimal? SALDOFINAL { get; set; }

        public int? CODIGOPAGAMENTO { get; set; }

        [StringLength(1)]
        public string IMPORTADO { get; set; }

        public int? CODIGOUSUARIO { get; set; }

        public int? CODIGOCONTAESTORNADA { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public virtual CONTATOS CONTATOS { get; set; }

        public virtual ICollection<CONTACORRENTE> CONTACORRENTE1 { get; set; }

        public virtual CONTACORRENTE CONTACORRENTE2 { get; set; }

        public virtual PAGAMENTOS PAGAMENTOS { get; set; }

        public virtual PEDIDOS PEDIDOS { get; set; }

        public virtual USUARIOS USUARIOS { get; set; }

        public virtual ICollection<PAGAMENTOS> PAGAMENTOS1 { get; set; }
    }
}
