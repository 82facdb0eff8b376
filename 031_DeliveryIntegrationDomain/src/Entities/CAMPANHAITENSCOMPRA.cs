using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.CAMPANHAITENSCOMPRA")]
public class CAMPANHAITENSCOMPRA
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOCAMPANHA { get; set; }

    public int CODIGOPRODUTODETALHE { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATADELETE { get; set; }

    [ForeignKey("CODIGOCAMPANHA")]
    public virtual CAMPANHA CAMPANHA { get; set; }

    [ForeignKey("CODIGOPRODUTODETALHE")]
    public virtual PRODUTODETALHE PRODUTODETALHE { get; set; }
}
