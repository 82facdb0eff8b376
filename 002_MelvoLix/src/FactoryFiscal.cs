/*
 * Returns a new Credencial with a fixed user name and password on every call, for test
 * authorization.
 */
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;

namespace MelvoLix
{
    public static class FactoryFiscal
    {
        public static Credencial ObterAutorizacaoTeste()
        {
            return new Credencial()
            {
                Usuario = "admin",
                Senha = "<senha>"
            };
        }
    }
}
