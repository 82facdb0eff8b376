/*
 * Entity Framework mapping of the Firebird.PAINELELETRONICO table, which has no single key: all
 * four string columns together form a composite key.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.PAINELELETRONICO")]
    public class PAINELELETRONICO
    {
        public PAINELELETRONICO()
        {
        }
    
        /// <summary>
        /// Column Order sets each part's position in that key, so key-based lookups such as Find
        /// take values in the order COR1, COR2, CORNUMERO, COMPLICACOES.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(30)]
        public string COR1 { get; set; }
        [Key]
        [Column(Order = 1)]
        [StringLength(30)]
        public string COR2 { get; set; }
        [Key]
        [Column(Order = 2)]
        [StringLength(1)]
        public string CORNUMERO { get; set; }
        [Key]
        [Column(Order = 3)]
        [StringLength(300)]
        public string COMPLICACOES { get; set; }
    }
}
