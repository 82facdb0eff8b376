/*
 * Card brand codes as string properties, with GetBrands returning all of them in declaration
 * order.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public static class PaymentBrands
    {
        /// <summary>
        /// These are getter-only static properties, not const, so they cannot appear in switch case
        /// labels or attribute arguments, though they compare like any other string.
        /// </summary>
        public static string Visa { get { return "VISA"; } }
        public static string Mastercard { get { return "MASTERCARD"; } }
        public static string Diners { get { return "DINERS"; } }
        public static string Amex { get { return "AMEX"; } }
        public static string Hipercard { get { return "HIPERCARD"; } }
        public static string Elo { get { return "ELO"; } }
        public static string Aura { get { return "AURA"; } }
        public static string Discover { get { return "DISCOVER"; } }
        public static string VrBeneficios { get { return "VR_BENEFICIOS"; } }
        public static string Sodexo { get { return "SODEXO"; } }
        public static string Ticket { get { return "TICKET"; } }
        public static string GoodCard { get { return "GOOD_CARD"; } }
        public static string Banescard { get { return "BANESCARD"; } }
        public static string Sorocard { get { return "SOROCARD"; } }
        public static string Policard { get { return "POLICARD"; } }
        public static string Valecard { get { return "VALECARD"; } }
        public static string Agicard { get { return "AGICARD"; } }
        public static string Jcb { get { return "JCB"; } }
        public static string CredSystem { get { return "CREDSYSTEM"; } }
        public static string Cabal { get { return "CABAL"; } }
        public static string GreenCard { get { return "GREEN_CARD"; } }
        public static string Verocheque { get { return "VEROCHEQUE"; } }
        public static string AVista { get { return "AVISTA"; } }
        public static string Other { get { return "OTHER"; } }

        /// <summary>
        /// Builds a new 24-entry array on each call, in the order the properties are declared, so
        /// each caller gets its own copy. A new brand property is missing here until it is added to
        /// this list too. With the default comparer, GetBrands().Contains("VISA") is true and
        /// Contains("Visa") is false.
        /// </summary>
        public static IEnumerable<string> GetBrands()
        {
            return new string[]
            {
                Visa,
                Mastercard,
                Diners,
                Amex,
                Hipercard,
                Elo,
                Aura,
                Discover,
                VrBeneficios,
                Sodexo,
                Ticket,
                GoodCard,
                Banescard,
                Sorocard,
                Policard,
                Valecard,
                Agicard,
                Jcb,
                CredSystem,
                Cabal,
                GreenCard,
                Verocheque,
                AVista,
                Other
            };
        }
    }
}
