/*
 * Static string constants for tax situation codes: ICMS CST and CSOSN codes, plus code 08 for PIS
 * and for COFINS. The codes are strings, so leading zeros as in "00" and "08" are kept when
 * written out, which an integer would lose.
 */
using System.ComponentModel;
using CALVONO.Common.Extensions;

namespace MelvoLix
{
    public static class IcmsSitTrib
    {
        public static string Cst00
        {
            get { return "00"; }
        }

        public static string Cst20
        {
            get { return "20"; }
        }

        public static string Cst30
        {
            get { return "30"; }
        }

        public static string Cst40
        {
            get { return "40"; }
        }

        public static string Cst41
        {
            get { return "41"; }
        }

        public static string Cst50
        {
            get { return "50"; }
        }

        public static string Cst60
        {
            get { return "60"; }
        }

        public static string Cst70
        {
            get { return "70"; }
        }

        public static string Cst90
        {
            get { return "90"; }
        }

        /// <summary>
        /// CSOSN codes have three digits, unlike the two-digit CST codes above. Both sets share
        /// this one class, so callers pick the set that matches the issuer's tax regime.
        /// </summary>
        public static string Csosn101
        {
            get { return "101"; }
        }

        public static string Csosn102
        {
            get { return "102"; }
        }

        public static string Csosn103
        {
            get { return "103"; }
        }

        public static string Csosn300
        {
            get { return "300"; }
        }

        public static string Csosn400
        {
            get { return "400"; }
        }

        public static string Csosn500
        {
            get { return "500"; }
        }

        public static string Csosn900
        {
            get { return "900"; }
        }
    }

    public static class PisSitTrib
    {
        /// <summary>
        /// The Description attribute holds the display text for code 08 and can only be read
        /// through reflection on this property. CofinsSitTrib repeats the same code and text.
        /// </summary>
        [Description("Operação sem Incidência da Contribuição")]
        public static string Cst08
        {
            get { return "08"; }
        }
    }

    public static class CofinsSitTrib
    {
        [Description("Operação sem Incidência da Contribuição")]
        public static string Cst08
        {
            get { return "08"; }
        }
    }
}
