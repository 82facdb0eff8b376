/*
 * Maps an INDICADORPRODUCAO row: a short key, a required name of up to 50 characters and a
 * required one-character SIGLA; Required rejects null and, by default, an empty string.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.INDICADORPRODUCAO")]
    public class INDICADORPRODUCAO
    {
        public INDICADORPRODUCAO()
        {
        }

        [Key]
        public short CODIGO { get; set; }

        [Required]
        [StringLength(50)]
        public string NOME { get; set; }

        [Required]
        [StringLength(1)]
        public string SIGLA { get; set; }
    }
}
