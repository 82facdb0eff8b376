/*
 * Entity Framework mapping of one row of the Firebird.NFESOLICITACAO table, with a required ACAO
 * and DATAHORA, nullable processing and status fields, and references to PEDIDOS and NFE.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.NFESOLICITACAO")]
    public class NFESOLICITACAO
    {
        public NFESOLICITACAO()
        {
        }
    
        [Key]
        public long CODIGO { get; set; }
        /// <summary>
        /// ACAO must be non-null and at most 10 characters long for validation to pass.
        /// </summary>
        [Required]
        [StringLength(10)]
        public string ACAO { get; set; }
        [Required]
        public System.DateTime DATAHORA { get; set; }
        public Nullable<System.DateTime> DATAHORAPROCESSAMENTO { get; set; }
        public Nullable<int> CODIGOPEDIDO { get; set; }
        public Nullable<short> SERIENF { get; set; }
        public Nullable<int> CODIGONF { get; set; }
        public Nullable<short> CODIGOSTATUS { get; set; }
        [StringLength(255)]
        public string MENSAGEM { get; set; }
        /// <summary>
        /// Nullable long, the same type as the NFE key, so a row can be saved with no NFE code.
        /// </summary>
        public Nullable<long> CODIGONFE { get; set; }
        [StringLength(1)]
        public string ATIVO { get; set; }
    
        public virtual PEDIDOS PEDIDOS { get; set; }
        public virtual NFE NFE { get; set; }
    }
}
