/*
 * Holds the intermediary data for one note as two nullable strings under a long key, with a
 * navigation back to NFINFO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFINFOINTERMED")]
public class NFINFOINTERMED
{
    [Key]
    public long CODIGO { get; set; }

    public string YB02_CNPJ { get; set; }

    public string YB03_IDCADINTTRAN { get; set; }

    public virtual NFINFO NFINFO { get; set; }
}
