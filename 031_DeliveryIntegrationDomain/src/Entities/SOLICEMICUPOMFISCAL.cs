/*
 * Maps a request tied to an order and a series, recording when it was made and processed, its
 * ACAO, status code, message, attempt count and active flag, along with the NFCE record it may be
 * linked to.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.SOLICEMICUPOMFISCAL")]
    public class SOLICEMICUPOMFISCAL
    {
        [Key]
        public long CODIGO { get; set; }
        public DateTime DATAHORA { get; set; }
        public int CODIGOPEDIDO { get; set; }
        public int SERIE { get; set; }
        public int? CODIGONUMERICOALEATORIO { get; set; }
        public DateTime? DATAHORAPROCESSAMENTO { get; set; }
        [StringLength(10)]
        public string ACAO { get; set; }
        public short? CODIGOSTATUS { get; set; }
        [StringLength(255)]
        public string MENSAGEM { get; set; }
        /// <summary>
        /// Nullable, so a request row need not point at an NFCE record.
        /// </summary>
        public long? CODIGONFCE { get; set; }
        public short? NROTENTATIVA { get; set; }
        [StringLength(1)]
        public string ATIVO { get; set; }
    
        public virtual PEDIDOS PEDIDOS { get; set; }
        public virtual NFCE NFCE { get; set; }
    }
}
