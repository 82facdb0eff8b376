/*
 * Maps Firebird.CONTASBANCARIAS rows keyed by CODIGO, each with a required DESCRICAO, a
 * one-character TIPO and a collection of related CONTASPAGAR.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONTASBANCARIAS")]
    public partial class CONTASBANCARIAS
    {
        public CONTASBANCARIAS()
        {
            CONTASPAGAR = new HashSet<CONTASPAGAR>();
        }

        [Key]
        public int CODIGO { get; set; }

        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }

        [Required]
        [StringLength(1)]
        public string TIPO { get; set; }

        public decimal? SALDOINICIAL { get; set; }

        /// <summary>
        /// Nullable int with no range check, so any value is accepted here, including 0 or a number
        /// above 31.
        /// </summary>
        public int? DIAFECHAMENTOFATURA { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public virtual ICollection<CONTASPAGAR> CONTASPAGAR { get; set; }
    }
}
