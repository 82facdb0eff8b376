/*
 * Entity Framework mapping of the Firebird.MESACOMANDABLOQUEADA table, whose only column is the
 * caller-supplied int key NUMERO.
 */
namespace CALVONO.Consumer.Data.Entities
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.MESACOMANDABLOQUEADA")]
    public class MESACOMANDABLOQUEADA
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int NUMERO { get; set; }
    }
}
