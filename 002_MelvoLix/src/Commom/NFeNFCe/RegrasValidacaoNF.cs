/*
 * Decides from the buyer-presence code whether the intermediary indicator is needed.
 */
using System;
using System.Linq;

namespace MelvoLix.Commom.NFeNFCe
{
    public static class RegrasValidacaoNF
    {
        public static bool VerificarNecessidadeIndicativoIntermediador(short indicadorPresenca)
        {
            bool necessario = false;
            // Codes 1, 2, 3, 4 and 9 return true; 0, 5 or any other value returns false, so 5
            // gives false.
            var series = new short[] { 1, 2, 3, 4, 9 };
            if (series.Contains(indicadorPresenca))
            {
                necessario = true;
            }
            return necessario;
        }
    }
}
