/*
 * Maps a delivery hub provider with a short numeric ID, names, a document number, an enabled
 * marker and a logo address. ENABLED is a string, not a bool.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DeliveryIntegration.Domain.Entities
{
    [Table("DELIVERYHUBPROVIDER")]
    public class DeliveryHubProvider
    {
        [Key]
        public short ID { get; set; }
        public string NAME { get; set; }
        public string COMPLETENAME { get; set; }
        public string DOCUMENTNUMBER { get; set; }
        public string ENABLED { get; set; }
        [StringLength(255)]
        public string LOGOURL { get; set; }
    }
}
