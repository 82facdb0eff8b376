/*
 * Contract for service credentials: CNPJ, group, user and password hash, all read-write strings.
 */
namespace MelvoLix.NFCe
{
    public interface IEdoc
    {
        string Cnpj { get; set; }

        string Grupo { get; set; }

        string Usuario { get; set; }

        string SenhaMD5 { get; set; }
    }
}
