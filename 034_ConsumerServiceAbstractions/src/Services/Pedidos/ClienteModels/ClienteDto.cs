/*
 * Client record with length limits on its text fields: 80 for the name and email, 15 for each
 * phone and 20 for the document, plus the document type and a flag that controls blocking sales
 * over the limit.
 */
using CALVONO.Common.Fiscal;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;

public class ClienteDto
{
    [Key]
    public int Codigo { get; set; }

    [StringLength(80)]
    public string Nome { get; set; }

    [StringLength(15)]
    public string Telefone { get; set; }

    [StringLength(15)]
    public string TelefoneCelular { get; set; }

    [StringLength(15)]
    public string TelefoneRecado { get; set; }

    [StringLength(80)]
    public string Email { get; set; }

    [StringLength(20)]
    public string Documento { get; set; }

    public TiposDocumentoDestinatario TipoDocumento { get; set; }

    public bool BloquearVendaLimite { get; set; }
}
