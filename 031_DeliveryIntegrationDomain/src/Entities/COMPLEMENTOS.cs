/*
 * Maps a COMPLEMENTOS row with a required DESCRICAO of up to 40 characters, a decimal VALOR and a
 * set of ETIQUETAS rows. The constructor starts that set empty so a new instance can take
 * ETIQUETAS without a null check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.COMPLEMENTOS")]
public class COMPLEMENTOS
{
    public COMPLEMENTOS()
    {
        ETIQUETAS = new HashSet<ETIQUETAS>();
    }

    [Key]
    public int CODIGO { get; set; }

    [Required]
    [StringLength(40)]
    public string DESCRICAO { get; set; }

    public decimal VALOR { get; set; }

    public virtual ICollection<ETIQUETAS> ETIQUETAS { get; set; }
}
