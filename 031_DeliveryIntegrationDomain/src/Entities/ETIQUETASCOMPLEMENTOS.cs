/*
 * Join row that pairs a label with a complement through a two-part key, label first. Both codes
 * are set by the application, and the class declares no navigation properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.ETIQUETASCOMPLEMENTOS")]
    public class ETIQUETASCOMPLEMENTOS
    {

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGOETIQUETA { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGOCOMPLEMENTO { get; set; }
    }
}
