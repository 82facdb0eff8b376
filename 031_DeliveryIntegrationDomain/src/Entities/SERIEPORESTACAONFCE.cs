/*
 * Maps each series number to one required station name.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.SERIEPORESTACAONFCE")]
    public class SERIEPORESTACAONFCE
    {
        /// <summary>
        /// DatabaseGeneratedOption.None means the database does not generate SERIE, so the caller
        /// must set it before insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public short SERIE { get; set; }
        [Required]
        [StringLength(50)]
        public string NOMEESTACAO { get; set; }
    }
}
