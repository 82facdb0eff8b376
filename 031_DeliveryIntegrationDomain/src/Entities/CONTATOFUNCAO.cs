/*
 * Maps Firebird.CONTATOFUNCAO as a link between CONTATOS and FUNCAO, keyed by both codes together,
 * so each CODIGOCONTATO and CODIGOFUNCAO pair appears only once.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONTATOFUNCAO")]
    public partial class CONTATOFUNCAO
    {
        /// <summary>
        /// DatabaseGeneratedOption.None means the database does not generate these values, so both
        /// codes must be set before saving.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGOCONTATO { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGOFUNCAO { get; set; }

        public virtual CONTATOS CONTATO { get; set; }

        public virtual FUNCAO FUNCAO { get; set; }
    }
}
