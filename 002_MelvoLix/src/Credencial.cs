/*
 * Plain pair of user name and password that is used to build authorization.
 */
namespace MelvoLix
{
    public class Credencial
    {
        public string Usuario { get;set; }

        public string Senha { get; set; }
    }
}
