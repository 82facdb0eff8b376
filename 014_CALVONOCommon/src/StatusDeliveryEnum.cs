/*
 * Defines one-letter codes for delivery order statuses and pairs each code with a Portuguese
 * label.
 */
using System.Collections.Generic;

namespace CALVONO.Common {
    public class StatusDeliveryEnum {
        /// <summary>
        /// Each code is one letter, and the letter does not always match the constant's initial;
        /// ABERTO, for example, is "I".
        /// </summary>
        public const string ABERTO = "I";
        public const string EM_PREPARO = "P";
        public const string PRONTO_PARA_RETIRADA = "A";
        public const string SAIU_PARA_ENTREGA = "S";
        public const string FINALIZADO_ENTREGUE = "F";

        public static IEnumerable<KeyValuePair<string, string>> GetAll() {
            // Builds a new list on every call, keyed by the code, in order from opened to
            // delivered.
            return new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>(StatusDeliveryEnum.ABERTO, "Pedido Iniciado"),
                new KeyValuePair<string, string>(StatusDeliveryEnum.EM_PREPARO, "Produção / Cozinha"),
                new KeyValuePair<string, string>(StatusDeliveryEnum.PRONTO_PARA_RETIRADA, "Pronto / Retirar"),
                new KeyValuePair<string, string>(StatusDeliveryEnum.SAIU_PARA_ENTREGA, "Saiu para Entrega"),
                new KeyValuePair<string, string>(StatusDeliveryEnum.FINALIZADO_ENTREGUE, "Finalizado / Entregue"),
            };
        }
    }
}
