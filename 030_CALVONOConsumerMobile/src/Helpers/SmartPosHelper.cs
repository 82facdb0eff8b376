/*
 * Static helpers for payments on the LIO terminal. One checks whether a payment method code's
 * label appears in the cookie text that lists the methods available there. The other turns a card
 * brand name into a numeric code.
 */
namespace CALVONO.Consumer.Mobile.Helpers
{
    public class SmartPosHelper
    {
        public static bool CurrentPaymentMethodIsAvaiableOnLIO(short paymentMethod, string paymentMethodsLIOCookie)
        {
            // Without the cookie, no payment method counts as available.
            if (paymentMethodsLIOCookie == null)
            {
                return false;
            }

            string paymentMethodCurrent = "";

            // Codes 3 and 5 both map to credito; any code not listed maps to the label unavaiable,
            // which matches only if the cookie text contains it.
            switch (paymentMethod)
            {
                case 1:
                    paymentMethodCurrent = "dinheiro";
                    break;
                case 2:
                    paymentMethodCurrent = "cheque";
                    break;
                case 3:
                    paymentMethodCurrent = "credito";
                    break;
                case 4:
                    paymentMethodCurrent = "debito";
                    break;
                case 5:
                    paymentMethodCurrent = "credito";
                    break;
                case 10:
                    paymentMethodCurrent = "vale alimentacao";
                    break;
                case 11:
                    paymentMethodCurrent = "vale refeicao";
                    break;
                case 12:
                    paymentMethodCurrent = "vale presente";
                    break;
                case 13:
                    paymentMethodCurrent = "vale combustivel";
                    break;
                case 14:
                    paymentMethodCurrent = "iFood online";
                    break;
                case 15:
                    paymentMethodCurrent = "Cielo online";
                    break;
                case 16:
                    paymentMethodCurrent = "PagSeguro online";
                    break;
                case 17:
                    paymentMethodCurrent = "depósito bancario";
                    break;
                case 18:
                    paymentMethodCurrent = "Pix manual";
                    break;
                case 19:
                    paymentMethodCurrent = "transferencia bancaria, carteira digital";
                    break;
                case 20:
                    paymentMethodCurrent = "programa de fidelidade, cashback, credito virtual";
                    break;
                case 21:
                    paymentMethodCurrent = "Pix online";
                    break;
                case 90:
                    paymentMethodCurrent = "sem pagamento";
                    break;
                case 99:
                    paymentMethodCurrent = "outros";
                    break;
                default:
                    paymentMethodCurrent = "unavaiable";
                    break;
            }

            // Case-insensitive substring test over the whole cookie text. For example, code 4 with
            // the cookie "Credito,Debito" looks for debito, finds it, and returns true. A label
            // also matches when it sits inside a longer entry.
            return paymentMethodsLIOCookie.ToLower().Contains(paymentMethodCurrent.ToLower());
        }

        public static short ConverterCartaoParaInt(string bandeiraCartao)
        {
            // Brand names must match exactly, ignoring case, and unknown brands give 99; a null
            // name throws because it is lower-cased first.
            switch (bandeiraCartao.ToLower())
            {
                case "visa":
                    return 1;
                case "mastercard":
                    return 2;
                case "american express":
                    return 3;
                case "sorocred":
                    return 4;
                case "diners club":
                    return 5;
                case "elo":
                    return 6;
                case "hipercard":
                    return 7;
                case "aura":
                    return 8;
                case "cabal":
                    return 9;
                default:
                    return 99;

            }
        }
    }
}
