/*
 * Turns a payment record's code into a PaymentTo pair made of a payment-form label and an optional
 * brand label, and builds a user-facing message listing payment forms that could not be matched.
 * GetPara first looks the code up in a fixed table, and a hit gives PartialMatch false. An unknown
 * code falls back to a label built from the record's prepaid flag and name, marked PartialMatch
 * true. ObterMensagemFormasNaoEncontradas then uses that flag to split a caller-supplied list of
 * results into two sections of text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVONO.Common.Ifood
{
    public static class PaymentHelper
    {
        /// <summary>
        /// Returns a new PaymentTo on each call, or null when the fallback branch fails;
        /// iFoodPayment itself must not be null, because its code is read outside the try block and
        /// a null record throws.
        /// </summary>
        public static PaymentTo GetPara(Payment iFoodPayment)
        {
            string code = iFoodPayment.code;

            // Matching is exact and case-sensitive, so "am" does not hit "AM", and a null code
            // matches no case and goes to default. Several codes produce an identical pair, for
            // example "MC", "MCMA" and "MXMC".
            switch (code)
            {
                case "AM": return new PaymentTo("iFood Online", "American Express");
                case "BANRC": return new PaymentTo("Cartão de Crédito", "Banricompras");
                case "BANRD": return new PaymentTo("Cartão de Débito", "Banricompras");
                // Entries built with one argument leave Bandeira null, which later drops the
                // "Bandeira:" line for that entry from the message built by
                // ObterMensagemFormasNaoEncontradas.
                case "BON": return new PaymentTo("Desconto");
                case "CHE": return new PaymentTo("Cheque");
                case "CPRCAR": return new PaymentTo("Vale Refeição", "Cooper Card");
                case "DIN": return new PaymentTo("Dinheiro");
                case "DNR": return new PaymentTo("iFood Online", "Diners");
                case "DNREST": return new PaymentTo("Cartão de Crédito", "Diners");
                case "ELO": return new PaymentTo("iFood Online", "Elo");
                case "GER_CT": return new PaymentTo("Outros", "GER_CT");
                case "GOODC": return new PaymentTo("Cartão de Crédito", "Goodcard");
                case "GRNCAR": return new PaymentTo("Vale Refeição", "Grenn Card");
                case "GRNCPL": return new PaymentTo("Vale Refeição", "Green Card (Papel)");
                case "HIPER": return new PaymentTo("iFood Online", "Hipercard");
                case "IFE": return new PaymentTo("iFood Online", "iFood Office");
                case "MC": return new PaymentTo("iFood Online", "Mastercard");
                case "MCMA": return new PaymentTo("iFood Online", "Mastercard");
                case "MEREST": return new PaymentTo("Cartão de Débito", "Mastercard");
                case "PAY": return new PaymentTo("Paypal");
                case "RAM": return new PaymentTo("Cartão de Crédito", "American Express");
                case "RDREST": return new PaymentTo("Cartão de Crédito", "Mastercard");
                case "REC": return new PaymentTo("Cartão de Crédito", "Elo");
                case "RED": return new PaymentTo("Cartão de Débito", "Elo");
                case "RHIP": return new PaymentTo("Cartão de Crédito", "Hipercard");
                case "RSELE": return new PaymentTo("Vale Refeição", "Refeisul");
                case "RSODEX": return new PaymentTo("Vale Refeição", "Sodexo");
                case "TRE": return new PaymentTo("Vale Refeição", "Ticket Restaurante");
                case "TVER": return new PaymentTo("Vale Refeição", "Verocard");
                case "VALECA": return new PaymentTo("Vale Refeição", "Vale Card");
                case "VERDEC": return new PaymentTo("Cartão de Crédito", "Verdecard");
                case "VIREST": return new PaymentTo("Cartão de Débito", "Visa");
                case "VIS": return new PaymentTo("iFood Online", "Visa");
                case "VISE": return new PaymentTo("iFood Online", "Visa");
                case "VOUCHER": return new PaymentTo("iFood Online", "Voucher");
                case "VR_SMA": return new PaymentTo("Vale Refeição", "VR Smart");
                case "VSREST": return new PaymentTo("Cartão de Crédito", "Visa");
                case "VVREST": return new PaymentTo("Vale Refeição", "Alelo / Visa Vale");
                case "ALR": return new PaymentTo("iFood Online", "Alelo");
                case "APL_MC": return new PaymentTo("iFood Online", "Apple Pay Master");
                case "APL_VIS": return new PaymentTo("iFood Online", "Apple Pay Visa");
                case "BENVVR": return new PaymentTo("Vale Refeição", "Ben Visa");
                case "CARNET": return new PaymentTo("iFood Online", "Carnet");
                case "CHF": return new PaymentTo("iFood Online", "Chef Card");
                case "CRE": return new PaymentTo("Cartão de Crédito", "Outros");
                case "ELOD": return new PaymentTo("iFood Online", "Elo");
                case "GER_CC": return new PaymentTo("Cartão de Crédito", "Ger_Cc");
                case "GER_DC": return new PaymentTo("Cartão de Débito", "Ger_Cd");
                case "GPY_ELO": return new PaymentTo("iFood Online", "Google Pay Elo");
                case "GPY_MC": return new PaymentTo("iFood Online", "Google Pay Master");
                case "GPY_MXMC": return new PaymentTo("iFood Online", "Google Pay Master");
                case "GPY_MXVIS": return new PaymentTo("iFood Online", "Google Pay Visa");
                case "GPY_VIS": return new PaymentTo("iFood Online", "Google Pay Visa");
                case "LPCLUB": return new PaymentTo("iFood Online", "Loop Club");
                case "MOVPAY_AM": return new PaymentTo("iFood Online", "Movile Pay Amex");
                case "MOVPAY_DNR": return new PaymentTo("iFood Online", "Movile Pay Diners");
                case "MOVPAY_ELO": return new PaymentTo("iFood Online", "Movile Pay Elo");
                case "MOVPAY_HIPER": return new PaymentTo("iFood Online", "Movile Pay Hipercard");
                case "MOVPAY_MC": return new PaymentTo("iFood Online", "Movile Pay Master");
                case "MOVPAY_VIS": return new PaymentTo("iFood Online", "Movile Pay Visa");
                case "MPAY": return new PaymentTo("iFood Online", "Movile Pay");
                case "MXAM": return new PaymentTo("iFood Online", "American Express");
                case "MXMC": return new PaymentTo("iFood Online", "Mastercard");
                case "MXVIS": return new PaymentTo("iFood Online", "Visa");
                case "NUGO": return new PaymentTo("Cartão de Crédito", "Nugo");
                case "NUTCRD": return new PaymentTo("Vale Refeição", "Nutricard");
                case "PSE": return new PaymentTo("iFood Online", "Pse");
                case "QRC": return new PaymentTo("QR Code", "QR Code");
                case "SRP": return new PaymentTo("iFood Online", "Sodexo");
                case "TAO": return new PaymentTo("iFood Online", "Ticket Alimentação");
                case "TOD": return new PaymentTo("iFood Online", "Todito Cash");
                case "TRO": return new PaymentTo("iFood Online", "Ticket Restaurante");
                case "VA_OFF": return new PaymentTo("Vale Alimentação", "VA");
                case "VA_ON": return new PaymentTo("iFood Online", "VA");
                case "VISAVR": return new PaymentTo("Vale Refeição", "Visa");
                case "VRO": return new PaymentTo("iFood Online", "VR");
                case "IFOOD_ONLINE": return new PaymentTo("iFood Online", "iFood");                    
                // Unknown codes are not rejected: a label is built from the record's own name and
                // marked with partialMatch true, so the message builder lists it in the "not
                // identified correctly" section instead of the "register these" section.
                default:
                    {
                        PaymentTo retorno;
                        try
                        {
                            // The prepaid flag alone picks the form label and the word stripped
                            // from the name: "online" for prepaid records, "offline" otherwise.
                            if (iFoodPayment.prepaid)
                            {
                                // Example: prepaid true and name "Cartao Online" becomes "cartao
                                // online", then "cartao " once "online" is removed, then "cartao"
                                // after Trim, and that text is passed to
                                // Helper.ToUpperAllFirstChar. Replace removes the word wherever it
                                // occurs, including inside longer words.
                                retorno = new PaymentTo("iFood Online", Helper.ToUpperAllFirstChar(iFoodPayment.name.ToLower().Replace("online", "").Trim()), true);
                            }
                            else
                            {
                                retorno = new PaymentTo("iFood Offline", Helper.ToUpperAllFirstChar(iFoodPayment.name.ToLower().Replace("offline", "").Trim()), true);
                            }
                        }
                        catch
                        {
                            // Any exception in this branch, such as one from a null name, yields
                            // null instead of a PaymentTo, so callers must handle a null result.
                            retorno = null;
                        }

                        return retorno;
                    }
            }
        }

        /// <summary>
        /// Builds up to two sections separated by a blank line: first the entries without
        /// PartialMatch, then the PartialMatch ones with a request to contact the team. An empty
        /// list returns an empty string; a null list throws from Any.
        /// </summary>
        public static string ObterMensagemFormasNaoEncontradas(List<PaymentTo> formasNaoEncontradas)
        {
            var mensagemFormaPagamento = String.Empty;

            if (formasNaoEncontradas.Any(f => !f.PartialMatch))
            {
                mensagemFormaPagamento += "Cadastre as opções de pagamento abaixo para lançá-las de forma automática:" + Environment.NewLine + Environment.NewLine;
                // Each entry renders as "Forma de Pagamento: X " and then, only when Bandeira is
                // not null, a new line and "Bandeira: Y"; entries are joined by a blank line. For
                // FormaPagamento "Cheque" with no brand the text is "Forma de Pagamento: Cheque "
                // with its trailing space.
                mensagemFormaPagamento += String.Join(Environment.NewLine + Environment.NewLine, formasNaoEncontradas.Where(f => !f.PartialMatch).Select(f => "Forma de Pagamento: " + f.FormaPagamento + " " + (f.Bandeira != null ? Environment.NewLine + "Bandeira: " + f.Bandeira : String.Empty)));
            }

            // The separator is added only when the first section produced text, so a list holding
            // only PartialMatch entries starts directly with the second section's heading.
            if (!string.IsNullOrWhiteSpace(mensagemFormaPagamento))
            {
                mensagemFormaPagamento = mensagemFormaPagamento + Environment.NewLine + Environment.NewLine;
            }

            // Uses the same per-entry format as the first section, filtered to PartialMatch
            // entries, which GetPara produces only in its fallback branch.
            if (formasNaoEncontradas.Any(f => f.PartialMatch))
            {
                mensagemFormaPagamento += "As opções de pagamentos abaixo não foram identificadas corretamente, por isso não foram lançadas automaticamente." + Environment.NewLine;
                mensagemFormaPagamento += "Entre em contato com nossa equipe. Se desejar corrigir imediatamente, cadastre-as conforme abaixo:" + Environment.NewLine + Environment.NewLine;
                mensagemFormaPagamento += String.Join(Environment.NewLine + Environment.NewLine, formasNaoEncontradas.Where(f => f.PartialMatch).Select(f => "Forma de Pagamento: " + f.FormaPagamento + " " + (f.Bandeira != null ? Environment.NewLine + "Bandeira: " + f.Bandeira : String.Empty)));
            }

            // When only the first section was written the text ends with two line breaks; when the
            // second section was written it ends right after its last entry.
            return mensagemFormaPagamento;
        }
    }

    /// <summary>
    /// Data holder for one mapped payment: FormaPagamento is the form label, Bandeira the optional
    /// brand label, and PartialMatch marks a label derived from the record name rather than taken
    /// from the code table.
    /// </summary>
    public class PaymentTo
    {
        public PaymentTo() { }

        /// <summary>
        /// The defaults leave Bandeira null and PartialMatch false when only the form label is
        /// given, which is how every table entry in GetPara gets PartialMatch false.
        /// </summary>
        public PaymentTo(String formaPagto, String bandeira = null, bool partialMatch = false)
        {
            this.FormaPagamento = formaPagto;
            this.Bandeira = bandeira;
            this.PartialMatch = partialMatch;
        }

        public String FormaPagamento { get; set; }
        public String Bandeira { get; set; }
        public bool PartialMatch { get; set; }
    }
}
