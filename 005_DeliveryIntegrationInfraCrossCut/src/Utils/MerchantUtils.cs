using System;
using System.Collections.Generic;
using System.Linq;

namespace DeliveryIntegration.Infra.CrossCutting.Utils
{
    /// <summary>
    /// Utilitários para trabalhar com MerchantsIDs configurados (múltiplas lojas separadas por vírgula)
    /// </summary>
    public static class MerchantUtils
    {
        /// <summary>
        /// Converte MerchantsIDs configurados em lista de IDs válidos
        /// </summary>
        /// <param name="merchantsIds">String com IDs separados por vírgula</param>
        /// <returns>Lista de IDs válidos (não vazios, trimmed)</returns>
        public static IEnumerable<string> GetConfiguredIds(string merchantsIds)
        {
            if (string.IsNullOrWhiteSpace(merchantsIds))
                return Enumerable.Empty<string>();

            // Empty items and items made only of spaces are dropped. For example, " a, ,b," gives
            // "a" and "b". The sequence is lazy and is re-split each time it is enumerated.
            return merchantsIds
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => id.Trim())
                .Where(id => !string.IsNullOrWhiteSpace(id));
        }

        /// <summary>
        /// Retorna o primeiro MerchantId configurado (compatibilidade retrocompatível)
        /// </summary>
        /// <param name="merchantsIds">String com IDs separados por vírgula</param>
        /// <returns>Primeiro ID ou null se nenhum configurado</returns>
        public static string GetFirstId(string merchantsIds)
        {
            // Returns null when the input is null, blank, or only commas.
            return GetConfiguredIds(merchantsIds).FirstOrDefault();
        }

        /// <summary>
        /// Retorna string formatada com MerchantsIDs para payload de merchant/v2.0
        /// </summary>
        /// <param name="merchantsIds">String com IDs separados por vírgula</param>
        /// <returns>String formatada ou vazia se nenhum configurado</returns>
        public static string GetConfiguredIdsCsv(string merchantsIds)
        {
            // Rebuilds the list as a normalised CSV. For example, " a, ,b" gives "a,b", and empty
            // input gives "".
            var ids = GetConfiguredIds(merchantsIds).ToList();
            return string.Join(",", ids);
        }
    }
}
