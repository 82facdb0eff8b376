/*
 * Compact client view with a code, name, email, CNPJ or CPF, and RG or IE.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;

public class ClienteViewModel
{
    public int Codigo { get; set; }
    public string Nome { get; set; }
    public string Email { get; set; }
    public string CnpjOuCpf { get; set; }
    public string RgOuIe { get; set; }
}
