/*
 * Maps a payment request for an order at a POS, with its amount and ICMS amount, optional payment
 * and fiscal-response references, and a note. It also holds the PAGAMENTOS collection, which the
 * constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.SOLICPAGAMENTOFISCAL")]
    public class SOLICPAGAMENTOFISCAL
    {
        public SOLICPAGAMENTOFISCAL()
        {
            this.PAGAMENTOS = new HashSet<PAGAMENTOS>();
        }

        [Key]
        public int CODIGO { get; set; }
        public System.DateTime DATAHORA { get; set; }
        public int CODPEDIDO { get; set; }
        public int CODPOS { get; set; }
        public decimal VALOR { get; set; }
        public decimal VALORICMS { get; set; }
        /// <summary>
        /// These three references are nullable, so a request can be saved without any of them.
        /// </summary>
        public Nullable<int> IDPAGAMENTO { get; set; }
        public Nullable<int> IDPAGAMENTOLOCAL { get; set; }
        public Nullable<int> IDRESPOSTAFISCAL { get; set; }
        [StringLength(255)]
        public string OBSERVACAO { get; set; }
    
        public virtual ICollection<PAGAMENTOS> PAGAMENTOS { get; set; }
        public virtual PEDIDOS PEDIDOS { get; set; }
        public virtual POS POS { get; set; }
    }
}
