/*
 * Serializable holder for the culture settings that BaseController resolves from the regional
 * configuration.
 */
using System;


namespace CALVONO.Consumer.Mobile.Helpers
{
    [Serializable]
    public class CookieCulture
    {
        public string CultureInterface { get; set; }

        public string CultureFormat { get; set; }

        public string CurrencySymbol { get; set; }

        public string DecimalSeparator { get; set; }
    }
}
