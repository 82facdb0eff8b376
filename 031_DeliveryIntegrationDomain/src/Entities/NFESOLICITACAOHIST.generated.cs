/*
 * Entity Framework mapping of the Firebird.NFESOLICITACAOHIST table; each row stores a long
 * CODIGONFESOLICITACAO, a timestamp and a message of at most 255 characters, with no navigation
 * property to NFESOLICITACAO.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.NFESOLICITACAOHIST")]
    public class NFESOLICITACAOHIST
    {
        public NFESOLICITACAOHIST()
        {
        }
    
        [Key]
        public long CODIGO { get; set; }
        public long CODIGONFESOLICITACAO { get; set; }
        public System.DateTime DATAHORA { get; set; }
        [StringLength(255)]
        public string MENSAGEM { get; set; }
    }
}
