/*
 * Entity Framework mapping of one row of the Firebird.NFE table, with references to PEDIDOS,
 * SITUACAONFCE, TIPODOCUMENTODESTINATARIO and NFINFO, and a collection of NFESOLICITACAO children
 * that the constructor starts empty so new instances can take children at once.
 */
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.NFE")]
    public class NFE
    {
        public NFE()
        {
            this.NFESOLICITACAO = new HashSet<NFESOLICITACAO>();
        }
    
        [Key]
        public long CODIGO { get; set; }
        [Required]
        public System.DateTime DATAHORAEMISSAO { get; set; }
        /// <summary>
        /// Nullable, so a row need not point to an order, unlike the NFCE mapping, which keeps its
        /// order number in a non-null PEDIDO.
        /// </summary>
        public int? CODIGOPEDIDO { get; set; }
        [Required]
        public short CODIGOSITUACAO { get; set; }
        [Required]
        public short SERIE { get; set; }
        [Required]
        public int NUMERO { get; set; }
        [Required]
        [StringLength(44)]
        public string CHAVEACESSO { get; set; }
        [Required]
        public decimal VALOR { get; set; }
        [Required]
        public short CODIGOTIPODOCUMENTO { get; set; }
        /// <summary>
        /// Required with a 20-character cap, so validation rejects null or longer values before
        /// saving.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string NUMERODOCUMENTODESTINATARIO { get; set; }
        [StringLength(255)]
        public string JUSTIFICATIVACANCELAMENTO { get; set; }
        public Nullable<long> PROTOCOLOCANCELAMENTO { get; set; }
        public Nullable<int> CODIGONUMERICOALEATORIO { get; set; }
    
        public virtual PEDIDOS PEDIDOS { get; set; }
        public virtual SITUACAONFCE SITUACAONFCE { get; set; }
        public virtual TIPODOCUMENTODESTINATARIO TIPODOCUMENTODESTINATARIO { get; set; }
        public virtual ICollection<NFESOLICITACAO> NFESOLICITACAO { get; set; }

        [StringLength(1)]
        public string ARQUIVOCOPIADO { get; set; }

        public short? CODIGOESTACAO { get; set; }

        public long? CODNFINFO { get; set; }

        public string NUMEROPROTOCOLO { get; set; }

        /// <summary>
        /// Binds NFINFO to the nullable CODNFINFO, which makes this link optional.
        /// </summary>
        [ForeignKey("CODNFINFO")]
        public virtual NFINFO NFINFO { get; set; }
    }
}
