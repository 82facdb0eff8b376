/*
 * Maps payment codes to display names. An online payment is named by provider id alone. An offline
 * payment is named by matching the upper-cased code against category groups, and the brand name
 * comes from a separate code table.
 */
namespace DeliveryIntegration.Infra.CrossCutting.Utils
{
    public static class PaymentUtils
    {
        public static string GetPaymentMethodName(string code, bool online, int provider)
        {
            // When online is true, code is ignored. Providers 4, 9 and 11 have fixed names, and
            // any other id gives "Outros".
            if (online)
            {
                switch (provider)
                {
                    case 4:
                        return "iFood Online";
                    case 9:
                        return "99Food Online"; // Id Provider 99Food = 9
                    case 11:
                        return "Keeta Online"; // Id Provider Keeta = 11
                    default:
                        return "Outros";
                }
            }

            // Matching is case-insensitive through ToUpper. For example, "pix" gives "Pagamento
            // Instantâneo (PIX)". An unknown code such as "Boleto" is returned exactly as passed,
            // not upper-cased, while null or "" gives "Outros".
            var formaPagamento = code?.ToUpper() switch
            {
                "CASH" => "Dinheiro",
                "CREDIT" or "CREDIT_CARD" or "CREDIT_DEBIT" or "POS_CREDIT" or "PREAUTH" or "POS" => "Cartão de Crédito",
                "DEBIT" or "POS_DEBIT" => "Cartão de Débito",
                "MEAL_VOUCHER" or "REFEICAO_VR" or "POS_REFEICAO" or "REFEICAO_PLUXEE" or "REFEICAO_TICKET" or "REFEICAO_ALELO" => "Vale Refeição",
                "FOOD_VOUCHER" => "Vale Alimentação",
                "COUPON" or "GIFT_CARD" or "MARKETING" or "BENEFIT" => "Vale Presente",
                "WALLET" or "YAPE" or "PLIN" or "99PAY" or "NEQUI" or "DIGITAL_WALLET" or "DIDI_PAY" or "PAYPAY_NO_SECRET" or "PAYPAY_WITH_SECRET" or "DIDI_FOOD_ACCOUNT" => "Carteira Digital",
                "PIX" or "PIX ONLINE" => "Pagamento Instantâneo (PIX)",
                "OTHER" => "Outros",
                "NU_PAY" => "NuPay",
                null or "" => "Outros",
                _ => code
            };
            return formaPagamento;
        }

        /// <summary>
        /// Unlike GetPaymentMethodName, a null code matches only the discard arm and returns null.
        /// Any unknown code is returned unchanged. Some inputs, such as "REFEICAO_ALELO", also
        /// appear in the method table, so the same code can give both a category and a brand.
        /// </summary>
        public static string GetPaymentBrandName(string code)
        {
            var bandeira = code?.ToUpper() switch
            {
                "MASTERCARD_MAESTRO" => "Mastercard",
                "VISA_ELECTRON" => "Visa",
                "ELO_DEBIT" => "Elo",
                "AMEX" or "AMERICAN_EXPRESS" => "American Express",
                "DINERS" or "DINERS_CLUB" => "Diners Club",
                "HIPERCARD_ONLINE" => "Hipercard",
                "MOVILE_PAY" or "MOVILE PAY" => "MovilePay",
                "APPLE_PAY" or "APPLE PAY" => "ApplePay",
                "GOOGLE_PAY" or "GOOGLE PAY" => "GooglePay",
                "SAMSUNG_PAY" or "SAMSUNG PAY" => "SamsungPay",
                "IFOOD_MEAL_VOUCHER" or "IFOOD" => "iFood",
                "ALELO" or "REFEICAO_ALELO" => "Alelo",
                "REFEICAO_VR" or "VR" => "VR",
                "TICKET" or "REFEICAO_TICKET" => "Ticket",
                "PLUXEE" or "REFEICAO_PLUXEE" => "Pluxee",
                "SODEXO" => "Sodexo",
                "99PAY" or "DIDI_PAY" => "99Pay",
                "YAPE" => "Yape",
                "PLIN" => "Plin",
                "NU_PAY" or "NUBANK" => "NuBank",
                "NEQUI" => "NEQUI",
                "PAYPAY_WITH_SECRET" or "PAYPAY_NO_SECRET" or "PAYPAY" => "PayPay",
                "99FOOD_WALLET" or "DIGITAL_WALLET" => "99Food",
                _ => code
            };
            return bandeira;
        }
    }
}
