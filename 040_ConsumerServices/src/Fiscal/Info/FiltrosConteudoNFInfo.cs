/*
 * Exposes fixed strings naming the two content fields, CodPedido and CodReclassificacao, as static
 * properties.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.Info
{
    public class FiltrosConteudoNFInfo
    {
        public static string CodPedido => "CodPedido";
        public static string CodReclassificacao => "CodReclassificacao";

    }
}
