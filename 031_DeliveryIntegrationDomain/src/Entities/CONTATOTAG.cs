/*
 * Join row that links one contact to one tag through a two-column key, CODIGOCONTATO first and
 * CODIGOTAG second. The database does not generate either value, so both must be set before
 * insert.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONTATOTAG")]
    public class CONTATOTAG
    {
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGOCONTATO { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGOTAG { get; set; }


        public virtual CONTATOS CONTATO { get; set; }

        public virtual TAG TAG { get; set; }
    }
}
