/*
 * Holds a shared placeholder text for a name that was not given.
 */
namespace CALVONO.Common
{
    public class ConstantesPedido
    {
        public ConstantesPedido()
        {
        }

        public static string NomeNaoInformado = "Não informado";
    }
}
