/*
 * Exposes one fixed printing label through a read-only static property.
 */
namespace CALVONO.Common
{
    public class ConstantesImpressao
    {
        public static string MesmaCaixa
        {
            get
            {
                return "mesma do caixa";
            }
        }
    }
}
