using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// CRM summary of a contact, such as order average, ticket and message dates.
/// </summary>
[Table("Firebird.CRMCLIENTE")]
public class CRMCLIENTE
{
    [Key]
    public int CODIGO { get; set; }

    public string NOME { get; set; }

    public string FONECELULAR { get; set; }

    public int? CODIGOPRODUTODETALHEPREFERIDO { get; set; }

    public int? MEDIADIASENTREPEDIDO { get; set; }

    public int? QUANTIDADEPEDIDO { get; set; }

    public decimal? VALORTICKETMEDIO { get; set; }

    public DateTime? ULTIMOPEDIDOEM { get; set; }

    public DateTime? ULTIMAMENSAGEMEM { get; set; }

    /// <summary>
    /// Once set, marks when messages to this client were blocked.
    /// </summary>
    public DateTime? BLOQUEIOMENSAGEMEM { get; set; }

    public DateTime ATUALIZADOEM { get; set; }

    /// <summary>
    /// The key is also the foreign key, so there is at most one CRM row per contact, sharing its
    /// code.
    /// </summary>
    [ForeignKey("CODIGO")]
    public virtual CONTATOS CLIENTE { get; set; }
}
