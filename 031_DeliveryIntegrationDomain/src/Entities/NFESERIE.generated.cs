/*
 * Entity Framework mapping of the Firebird.NFESERIE table: a caller-assigned short key, never
 * generated by the database, and a required NOMEESTACAO of at most 50 characters.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.NFESERIE")]
    public class NFESERIE
    {
        public NFESERIE()
        {
        }
    
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public short CODIGO { get; set; }
        [Required]
        [StringLength(50)]
        public string NOMEESTACAO { get; set; }
    }
}
