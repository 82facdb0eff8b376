/*
 * Maps one vertex of a delivery fee's polygon as a latitude and longitude pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.TAXAENTREGAPOLIGONO")]
    public class TAXAENTREGAPOLIGONO
    {
        /// <summary>
        /// CODIGOTAXAENTREGA and ORDEM form a composite key in the order set by Column(Order).
        /// Neither part is generated, so each point of one fee needs its own caller-set ORDEM.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGOTAXAENTREGA { get; set; }
        [Key]
        [Column(Order=1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ORDEM { get; set; }
        public double LAT { get; set; }
        public double LON { get; set; }
    
        public virtual TAXAENTREGA TAXAENTREGA { get; set; }
    }
}
