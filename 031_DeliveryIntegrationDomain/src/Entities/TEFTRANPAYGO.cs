/*
 * Records one transaction per row. Each row holds when and where it was captured, the operation, a
 * confirmation flag, the provider, a local reference and outside references, and the authorization
 * code, amount, card fields and message. It also carries a status, confirmation and reversal
 * times, a reversal code, and optional acquirer and partner codes.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TEFTRANPAYGO")]
    public class TEFTRANPAYGO
    {
        [Key]
        public long CODIGO { get; set; }
        [Required]
        public DateTime CRIADOEM { get; set; }
        [Required]
        [StringLength(50)]
        public string PONTOCAPTURA { get; set; }
        [Required]
        [StringLength(20)]
        public string OPERACAO { get; set; }
        [Required]
        [StringLength(1)]
        public string REQUERCONFIRMACAO { get; set; }
        [Required]
        [StringLength(50)]
        public string NOMEPROVEDOR { get; set; }
        [Required]
        [StringLength(20)]
        public string REFTRANSACAOLOCAL { get; set; }
        [StringLength(20)]
        public string IDESTABELECIMENTO { get; set; }
        [StringLength(20)]
        public string REFTRANSACAOPAYGO { get; set; }
        [StringLength(20)]
        public string REFTRANSACAOPROVEDOR { get; set; }
        [StringLength(20)]
        public string CODIGOAUTORIZACAO { get; set; }
        /// <summary>
        /// MOMENTO is text of up to 14 characters rather than a DateTime.
        /// </summary>
        [StringLength(14)]
        public string MOMENTO { get; set; }
        /// <summary>
        /// The amount is kept as text of up to 12 characters, not as a decimal, so any arithmetic
        /// must parse it first.
        /// </summary>
        [StringLength(12)]
        public string VALOR { get; set; }
        [StringLength(20)]
        public string CARTAOTIPO { get; set; }
        [StringLength(20)]
        public string CARTAONOME { get; set; }
        [StringLength(100)]
        public string MENSAGEM { get; set; }
        [StringLength(20)]
        public string REFTRANSACAOLOCALORIG { get; set; }
        /// <summary>
        /// STATUS is a non-nullable short, so every row holds a status value, and a new instance
        /// holds zero.
        /// </summary>
        public short STATUS { get; set; }
        [StringLength(30)]
        public string TIPOCONFIRMACAO { get; set; }
        /// <summary>
        /// These two times and CODIGOESTORNO are nullable, so they stay null on a new instance
        /// until set.
        /// </summary>
        public DateTime? CONFIRMADOEM { get; set; }
        public DateTime? ESTORNADOEM { get; set; }
        public long? CODIGOESTORNO { get; set; }

        public int? CODIGOADQUIRENTE { get; set; }

        public short? CODIGOPARCEIRO { get; set; }
    }
}
