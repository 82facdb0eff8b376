/*
 * Maps one row per MAQUINAID holding a short INTEGRACAOATIVA value and a PORTA of up to 30
 * characters.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.BINACONFIG")]
public class BINACONFIG
{
    [Key, StringLength(253)]
    public string MAQUINAID { get; set; }
    public short INTEGRACAOATIVA { get; set; }
    [StringLength(30)]
    public string PORTA { get; set; }
}
