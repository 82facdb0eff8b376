/*
 * A phone number split into country, area, left part and right part as strings. It mirrors the
 * fields of EstruturaFone, except for size.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Fone;

public class NumeroFone
{
    public string CodigoPais { get; set; }
    public string CodigoArea { get; set; }
    public string NumeroTelefoneEsquerda { get; set; }
    public string NumeroTelefoneDireita { get; set; }
}
