/*
 * Describes a kitchen record with its printer name, port and IP, and print layout options. It also
 * holds the local configurations and products linked to the kitchen.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.COZINHAS")]
    public class COZINHAS
    {
        /// <summary>
        /// Both collections start empty, so products and settings can be added to a new kitchen
        /// straight away.
        /// </summary>
        public COZINHAS()
        {
            this.CONFIGLOCAL = new HashSet<CONFIGLOCAL>();
            this.PRODUTOS = new HashSet<PRODUTOS>();
        }

        [Key]
        public int CODIGO { get; set; }

        /// <summary>
        /// DESCRICAO, IMPRESSORA, PORTA and IP are all required. A kitchen cannot be saved until
        /// every printer connection field holds a value.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string DESCRICAO { get; set; }

        [Required]
        [StringLength(50)]
        public string IMPRESSORA { get; set; }

        [Required]
        [StringLength(30)]
        public string PORTA { get; set; }

        [Required]
        [StringLength(30)]
        public string IP { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public virtual ICollection<CONFIGLOCAL> CONFIGLOCAL { get; set; }

        public virtual ICollection<PRODUTOS> PRODUTOS { get; set; }

        public int? COLUNASIMPRESSAO { get; set; }

        [StringLength(10)]
        public string TAMANHOFONTE { get; set; }

        /// <summary>
        /// These flags are single-character strings rather than bools, and nothing in this class
        /// restricts which characters they may hold.
        /// </summary>
        [StringLength(1)]
        public string FECHARAOIMPRIMIR { get; set; }

        [StringLength(1)]
        public string AUTOIMPRIMIRCOZINHA { get; set; }

        [StringLength(1)]
        public string QUEBRALINHAFINAL { get; set; }

        [StringLength(50)]
        public string FONTE { get; set; }

        [StringLength(1)]
        public string SOMENTETEXTO { get; set; }
    }
}
