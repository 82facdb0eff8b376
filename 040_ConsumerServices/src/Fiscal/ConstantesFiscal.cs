using Consumer.CommonObjects.Responses;
using CALVONO.Common.EF.Patterns;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Constantes Fiscais
    /// </summary>
    public static class ConstantesFiscal
    {
        /// <summary>
        /// Quantidade de pagamentos da NFCe e NFe
        /// </summary>
        public static int NumeroPagamentosNfceNfe => 100;

        /// <summary>
        /// Quantidade de pagamentos do Sat
        /// </summary>
        public static int NumeroPagamentosSat => 10;

        /// <summary>
        /// Código do País Brasil
        /// </summary>
        public static short CodigoPais => 1058;

        /// <summary>
        /// Nome do País Brasil
        /// </summary>
        public static string NomePais => "BRASIL";

    }
}
