/*
 * Client data keyed by Codigo, without length limits, with three phones, an email, a document and
 * its type, and an optional deletion time that ClienteDto lacks.
 */
using System;
using CALVONO.Common.Fiscal;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;

public class ClienteModel
{
    [System.ComponentModel.DataAnnotations.Key]
    public int Codigo { get; set; }

    public string Nome { get; set; }

    public string Telefone { get; set; }

    public string TelefoneCelular { get; set; }

    public string TelefoneRecado { get; set; }

    public string Email { get; set; }

    public string Documento { get; set; }

    public TiposDocumentoDestinatario TipoDocumento { get; set; }

    public DateTime? ExcluidoEm { get; set; }
}
