/*
 * Returns true only when uf passes In against six two-letter values and cst passes In against
 * eleven two-digit codes; otherwise false.
 */
using CALVONO.Common.Extensions;

namespace MelvoLix
{
    public class ValoresEstaduais
    {
        public static bool InformarCodigoBeneficioFiscal (string uf, string cst)
        {
            bool retorno = false;

            if (uf.In(new[] { "PR", "RJ", "RS", "GO", "SC", "DF" }) &&
                cst.In(new[] { "00", "10", "20", "30", "40", "41", "50", "51", "60", "70", "90" }) )
                retorno = true;

            return retorno;
        }
    }
}
