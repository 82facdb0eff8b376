/*
 * Entity Framework mapping of one row of the Firebird.NFCEINUTILIZADA table, holding a SERIE, a
 * NUMEROINICIAL to NUMEROFINAL range, a required justification of at most 255 characters and an
 * optional long PROTOCOLO.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.NFCEINUTILIZADA")]
    public class NFCEINUTILIZADA
    {
        public NFCEINUTILIZADA()
        {
        }
    
        [Key]
        public long CODIGO { get; set; }
        public System.DateTime DATAHORALOCAL { get; set; }
        public int SERIE { get; set; }
        public int NUMEROINICIAL { get; set; }
        public int NUMEROFINAL { get; set; }
        [Required]
        [StringLength(255)]
        public string JUSTIFICATIVA { get; set; }
        public Nullable<long> PROTOCOLO { get; set; }
    }
}
