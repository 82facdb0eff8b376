using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.APARENCIA")]
public class APARENCIA
{
    [Key]
    public int CODIGO { get; set; }

    public byte[] LOGO { get; set; }
}
