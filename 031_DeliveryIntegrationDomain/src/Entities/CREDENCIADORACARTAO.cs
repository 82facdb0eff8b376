/*
 * Maps a card acquirer with its name, tax number, merchant code, request key and fiscal code. It
 * also holds the NFC-e configurations and POS terminals that refer to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.CREDENCIADORACARTAO")]
    public class CREDENCIADORACARTAO
    {
        public CREDENCIADORACARTAO()
        {
            // Both collections start empty, so children can be attached to a new instance without
            // null checks.
            this.CONFIGNFCE = new HashSet<CONFIGNFCE>();
            this.POS = new HashSet<POS>();
        }

        [Key]
        public short CODIGO { get; set; }

        [Required]
        [StringLength(255)]
        public string NOME { get; set; }

        [StringLength(18)]
        public string CNPJ { get; set; }

        [StringLength(50)]
        public string CODIGOESTABELECIMENTO { get; set; }

        /// <summary>
        /// A limit of 36 characters fits a GUID in its hyphenated text form.
        /// </summary>
        [StringLength(36)]
        public string CHAVEREQUISICAO { get; set; }

        [Required]
        public short CODIGOFISCAL { get; set; }

        public virtual ICollection<CONFIGNFCE> CONFIGNFCE { get; set; }

        public virtual ICollection<POS> POS { get; set; }

        /// <summary>
        /// SISTEMA has no StringLength, so its size is left to the column mapping.
        /// </summary>
        public string SISTEMA { get; set; }
    }
}
