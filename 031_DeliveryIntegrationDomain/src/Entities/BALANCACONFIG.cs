/*
 * Maps one settings row per MAQUINAID: a short INTEGRACAOATIVA value rather than a bool, a port
 * with its line parameters, and two non-null read timings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Numerics;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.BALANCACONFIG")]
public class BALANCACONFIG
{
    [Key, StringLength(253)]
    public string MAQUINAID { get; set; }
    public short INTEGRACAOATIVA { get; set; }
    [StringLength(50)]
    public string MODELO { get; set; }
    [StringLength(5)]
    public string PORTA { get; set; }
    /// <summary>
    /// BAUD and DATABITS may be null, and STOPBITS and PARITY are plain text, so a reader must
    /// handle nulls and convert the text itself.
    /// </summary>
    public int? BAUD { get; set; }
    public short? DATABITS { get; set; }
    [StringLength(10)]
    public string STOPBITS { get; set; }
    [StringLength(10)]
    public string PARITY { get; set; }
    public int LEITURAINTERVAL { get; set; }
    public int LEITURATIMEOUT { get; set; }
}
