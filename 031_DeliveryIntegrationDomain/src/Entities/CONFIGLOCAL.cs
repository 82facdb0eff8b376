/*
 * Maps Firebird.CONFIGLOCAL, printing and kitchen settings stored per machine and keyed by
 * MAQUINAID, with an optional link to a COZINHAS row through CODIGOCOZINHA.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONFIGLOCAL")]
    public partial class CONFIGLOCAL
    {
        [Key]
        [StringLength(253)]
        public string MAQUINAID { get; set; }

        /// <summary>
        /// Required, so a row cannot be saved with a null IMPRESSORA, while PORTA and IP below are
        /// optional.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string IMPRESSORA { get; set; }

        [StringLength(30)]
        public string PORTA { get; set; }

        [StringLength(30)]
        public string IP { get; set; }

        public int COLUNASIMPRESSAO { get; set; }

        [StringLength(5)]
        public string TAMANHOFONTE { get; set; }

        [Required]
        [StringLength(1)]
        public string FECHARAOIMPRIMIR { get; set; }

        [Required]
        [StringLength(1)]
        public string AUTOIMPRIMIRCOZINHA { get; set; }

        /// <summary>
        /// Non-nullable ints here and in COLUNASIMPRESSAO default to 0 on a new instance, so an
        /// unset value is stored as zero rather than null.
        /// </summary>
        public int QUEBRALINHAFINAL { get; set; }

        [StringLength(30)]
        public string FONTE { get; set; }

        public int? CODIGOCOZINHA { get; set; }

        [StringLength(30)]
        public string PORTABINA { get; set; }

        [Required]
        [StringLength(1)]
        public string USARNOVOCUPOM { get; set; }

        [Required]
        [StringLength(1)]
        public string SOMENTETEXTO { get; set; }

        public virtual COZINHAS COZINHAS { get; set; }
    }
}
