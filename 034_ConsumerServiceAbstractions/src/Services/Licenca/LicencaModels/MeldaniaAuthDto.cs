/*
 * Credentials for authentication: a manager client code, a user name and a password.
 */
namespace Consumer.ServiceAbstractions.Services.Licenca.LicencaModels;

public class MeldaniaAuthDto
{
    public int CodigoClienteGestor { get; set; }

    public string Usuario { get; set; }

    public string Senha { get; set; }
}
