/*
 * Entity Framework mapping of the Firebird.MODALIDADEBCICMS table: a short key and a description
 * of at most 255 characters; the empty constructor does no setup.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.MODALIDADEBCICMS")]
    public class MODALIDADEBCICMS
    {
        public MODALIDADEBCICMS()
        {
        }
    
        [Key]
        public short CODIGO { get; set; }
        [StringLength(255)]
        public string DESCRICAO { get; set; }
    }
}
