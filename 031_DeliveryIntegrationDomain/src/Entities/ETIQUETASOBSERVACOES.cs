/*
 * Join row that pairs a label with an observation through a two-part key, label first. The class
 * declares no navigation properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.ETIQUETASOBSERVACOES")]
    public class ETIQUETASOBSERVACOES
    {

        [Key]
        [Column(Order = 0)]
        public int CODIGOETIQUETA { get; set; }

        [Key]
        [Column(Order = 1)]
        public int CODIGOOBSERVACAO { get; set; }
    }
}
