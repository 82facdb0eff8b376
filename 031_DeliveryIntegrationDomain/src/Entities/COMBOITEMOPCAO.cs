using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.COMBOITEMOPCAO")]
public class COMBOITEMOPCAO
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOCOMBOITEM { get; set; }

    public int CODIGOPRODUTODETALHE { get; set; }

    [StringLength(36)]
    public string CODIGOGUID { get; set; }

    public decimal? PRECONOCOMBO { get; set; }

    public decimal? QUANTIDADE { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }

    public DateTime? DATADELETE { get; set; }

    [ForeignKey("CODIGOCOMBOITEM")]
    public virtual COMBOITEM COMBOITEM { get; set; }

    [ForeignKey("CODIGOPRODUTODETALHE")]
    public virtual PRODUTODETALHE PRODUTODETALHE { get; set; }
}
