/*
 * Maps one SOLICITACAOPAGAMENTO row as flat columns. CODPEDIDO, CODIGOFORMAPAGAMENTO and
 * CODIGOOPERADORACARTAO are nullable ints with no navigations, so a row may exist without any of
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.SOLICITACAOPAGAMENTO")]
public class SOLICITACAOPAGAMENTO
{
    [Key]
    public int CODIGO { get; set; }

    public int? CODPEDIDO { get; set; }

    public int? CODIGOFORMAPAGAMENTO { get; set; }

    public int? CODIGOOPERADORACARTAO { get; set; }

    public DateTime DATAHORA { get; set; }

    /// <summary>
    /// DATAHORA and VALOR are the only required values; every string after them is nullable.
    /// </summary>
    public decimal VALOR { get; set; }

    public string PROVEDOR { get; set; }

    public string TIPOTRANSACAO { get; set; }

    public string SITUACAO { get; set; }

    public string IDPAGAMENTO { get; set; }

    public string IDTRANSACAO { get; set; }

    public string IDREFERENCIA { get; set; }

    public string IDENDTOEND { get; set; }

    public string QRTRANSACAO { get; set; }
}
