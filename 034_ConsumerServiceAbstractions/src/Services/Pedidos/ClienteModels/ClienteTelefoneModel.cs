/*
 * Client code and name paired with a single phone number.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;

public class ClienteTelefoneModel
{
    public int Codigo { get; set; }
    public string Nome { get; set; }
    public string Telefone { get; set; }
}
