/*
 * Entity Framework mapping of one row of the Firebird.NFCE table, with numeric, monetary and
 * status columns, references to PEDIDOS and SITUACAONFCE, and two child collections, EVENTONFCE
 * and SOLICEMICUPOMFISCAL. The constructor fills both collections with empty sets so code can add
 * children to a new instance without a null check.
 */
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.NFCE")]
    public class NFCE
    {
        public NFCE()
        {
            this.EVENTONFCE = new HashSet<EVENTONFCE>();
            this.SOLICEMICUPOMFISCAL = new HashSet<SOLICEMICUPOMFISCAL>();
        }
    
        [Key]
        public long CODIGO { get; set; }
        public int PEDIDO { get; set; }
        public int CODIGONUMERICOALEATORIO { get; set; }
        public int SERIE { get; set; }
        public int NUMERO { get; set; }
        [Required]
        [StringLength(44)]
        public string CHAVEACESSO { get; set; }
        /// <summary>
        /// This property already takes the name SITUACAONFCE, so the navigation of that type below
        /// has to be named SITUACAONFCE1.
        /// </summary>
        public Nullable<short> SITUACAONFCE { get; set; }
        [StringLength(255)]
        public string JUSTIFICATIVACANCELAMENTO { get; set; }
        public Nullable<long> PROTOCOLOCANCELAMENTO { get; set; }
        public Nullable<System.DateTime> DATAHORAEMISSAO { get; set; }
        /// <summary>
        /// The money fields are nullable decimals, so any total computed from them must handle a
        /// missing value.
        /// </summary>
        public Nullable<decimal> SUBTOTAL { get; set; }
        public Nullable<decimal> ACRESCIMO { get; set; }
        public Nullable<decimal> DESCONTO { get; set; }
        public Nullable<decimal> VALOR { get; set; }
        public Nullable<short> TIPOEMISSAO { get; set; }
    
        public virtual PEDIDOS PEDIDOS { get; set; }
        public virtual SITUACAONFCE SITUACAONFCE1 { get; set; }
        public virtual ICollection<EVENTONFCE> EVENTONFCE { get; set; }
        public virtual ICollection<SOLICEMICUPOMFISCAL> SOLICEMICUPOMFISCAL { get; set; }

        [StringLength(1)]
        public string ARQUIVOCOPIADO { get; set; }

        public short? CODIGOESTACAO { get; set; }

        public long? CODNFINFO { get; set; }

        public string NUMEROPROTOCOLO { get; set; }
    }
}
