/*
 * Entity mapped through DataAnnotations to the table named Firebird.VWNFCE; it has no behaviour of
 * its own. Its Int64 CODIGO is the key, and the Int32 columns PEDIDO, SERIE, NUMERO and
 * PENDSOLICPGTOFISCAL are required. The status, cancellation, timestamp and recipient-document
 * columns are nullable, so a row may lack them.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.VWNFCE")]
    public class VWNFCE
    {
        [Key]
        public Int64 CODIGO { get; set; }
        public Int32 PEDIDO { get; set; }
        public Int32 CODIGONUMERICOALEATORIO { get; set; }
        public Int32 SERIE { get; set; }
        public Int32 NUMERO { get; set; }
        /// <summary>
        /// StringLength caps this at 44 characters, which sets both the validation limit and the
        /// mapped column size.
        /// </summary>
        [StringLength(44)]
        public string? CHAVEACESSO { get; set; }
        public Int16? SITUACAONFCE { get; set; }
        [StringLength(255)]
        public string? JUSTIFICATIVACANCELAMENTO { get; set; }
        public Int64? PROTOCOLOCANCELAMENTO { get; set; }
        public DateTime? DATAHORAEMISSAO { get; set; }
        public DateTime? DATAFECHAMENTO { get; set; }
        public Int16? TIPODOCUMENTODESTINATARIO { get; set; }
        [StringLength(20)]
        public string? NUMERODOCUMENTODESTINATARIO { get; set; }
        [StringLength(50)]
        public string? SITUACAODESCRICAO { get; set; }
        [StringLength(255)]
        public string? TIPODOCUMENTODESTINATARIONOME { get; set; }
        public Int32 PENDSOLICPGTOFISCAL { get; set; }
    }
}
