/*
 * Address keyed by Codigo, with a postal code, street, number, district, city, state, complement
 * and reference, all stored as text without length limits.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;

public class EnderecoModel
{
    [Key]
    public int Codigo { get; set; }

    public string Cep { get; set; }

    public string Logradouro { get; set; }

    public string Numero { get; set; }

    public string Bairro { get; set; }

    public string Cidade { get; set; }

    public string UF { get; set; }

    public string Complemento { get; set; }

    public string Referencia { get; set; }
}
