/*
 * Maps one postal-code range for a delivery fee, with an optional CEPFINAL upper bound and
 * optional NUMEROINICIAL and NUMEROFINAL bounds.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TAXAENTREGACEP")]
    public class TAXAENTREGACEP
    {
        [Key]
        public int CODIGO { get; set; }
        public int CODIGOTAXAENTREGA { get; set; }
        /// <summary>
        /// Stored as an int, so a code written with a leading zero, such as 01310-100, is held as
        /// 1310100.
        /// </summary>
        public int CEPINICIAL { get; set; }
        public Nullable<int> CEPFINAL { get; set; }
        public Nullable<int> NUMEROINICIAL { get; set; }
        public Nullable<int> NUMEROFINAL { get; set; }
    
        public virtual TAXAENTREGA TAXAENTREGA { get; set; }
    }
}
