/*
 * Pairs two PRODUTODETALHE rows through two int foreign keys. Each navigation names its own column
 * because both point to the same type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.PRODUTODETALHECOMPLEMENTO")]
public class PRODUTODETALHECOMPLEMENTO
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOPRODUTODETALHE { get; set; }

    public int CODIGOPRODUTODETALHECOMPLEMENTO { get; set; }

    /// <summary>
    /// 36 characters fits a Guid written in its default hyphenated form: 32 hex digits plus 4
    /// hyphens.
    /// </summary>
    [StringLength(36)]
    public string CODIGOGUID { get; set; }

    [ForeignKey("CODIGOPRODUTODETALHE")]
    public virtual PRODUTODETALHE PRODUTODETALHE { get; set; }

    [ForeignKey("CODIGOPRODUTODETALHECOMPLEMENTO")]
    public virtual PRODUTODETALHE PRODUTODETALHE_COMPLEMENTO { get; set; }
}
