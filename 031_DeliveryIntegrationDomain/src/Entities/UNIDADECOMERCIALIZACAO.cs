/*
 * Maps a lookup keyed by a short code with an optional SIGLA of up to five characters and a
 * description of up to 255. It has no navigation properties.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.UNIDADECOMERCIALIZACAO")]
    public class UNIDADECOMERCIALIZACAO
    {
        public UNIDADECOMERCIALIZACAO()
        {
        }
    
        [Key]
        public short CODIGO { get; set; }
        [StringLength(5)]
        public string SIGLA { get; set; }
        [StringLength(255)]
        public string DESCRICAO { get; set; }
    }
}
