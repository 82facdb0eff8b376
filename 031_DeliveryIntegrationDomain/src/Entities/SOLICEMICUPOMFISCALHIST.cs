/*
 * Records timestamped messages for a request. CODIGOSOLICEMI is a long, like
 * SOLICEMICUPOMFISCAL.CODIGO, and since this class has no navigation property the parent request
 * must be looked up by that value.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.SOLICEMICUPOMFISCALHIST")]
    public class SOLICEMICUPOMFISCALHIST
    {
        [Key]
        public long CODIGO { get; set; }
        public long CODIGOSOLICEMI { get; set; }
        public DateTime DATAHORA { get; set; }
        [StringLength(255)]
        public string MENSAGEM { get; set; }
    }
}
