/*
 * Maps one PEDIDOIMPRESSAO row as plain codes. CODIGOPEDIDO and the three short code columns have
 * no navigations, so related rows must be fetched by key. INSERIDOEM is required, while
 * AUTORIZADOEM and PROCESSADOEM stay null until set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.PEDIDOIMPRESSAO")]
public class PEDIDOIMPRESSAO
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOPEDIDO { get; set; }

    public int? CODIGOCONTATOLOGADO { get; set; }

    public short CODIGOORIGEMIMPRESSAO { get; set; }

    public short CODIGOSITUACAOIMPRESSAO { get; set; }

    public short CODIGOTIPOIMPRESSAO { get; set; }

    public int? SEQUENCIA { get; set; }

    public string OBSERVACAO { get; set; }

    public DateTime INSERIDOEM { get; set; }

    public DateTime? AUTORIZADOEM { get; set; }

    public DateTime? PROCESSADOEM { get; set; }
}
