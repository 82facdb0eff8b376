/*
 * Describes the layout of a phone number as five byte fields, each from 0 to 255. The
 * parameterless constructor leaves all five at zero. The other takes size, right part, left part,
 * area and country in that order, so positional arguments must follow that order exactly.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Fone;

public class EstruturaFone
{
    public EstruturaFone() { }

    public EstruturaFone(byte tamanho, byte numeroTelefoneDireita, byte numeroTelefoneEsquerda, byte codigoArea, byte codigoPais)
    {
        Tamanho = tamanho;
        NumeroTelefoneDireita = numeroTelefoneDireita;
        NumeroTelefoneEsquerda = numeroTelefoneEsquerda;
        CodigoArea = codigoArea;
        CodigoPais = codigoPais;
    }

    public byte Tamanho { get; set; }
    public byte NumeroTelefoneDireita { get; set; }
    public byte NumeroTelefoneEsquerda { get; set; }
    public byte CodigoArea { get; set; }
    public byte CodigoPais { get; set; }
}
