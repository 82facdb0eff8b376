/*
 * Formats and adjusts decimal values. It rounds to two places, renders a fixed number of decimal
 * places in en-US or pt-BR culture, builds fixed-width padded text, turns loss percentages into
 * multipliers and maps a chosen value to null. The nullable overloads either treat null as zero or
 * return an empty string or null, and then call the non-nullable versions.
 */
using System;
using System.Globalization;
using System.Text;

namespace CALVONO.Common.Extensions
{
    public static class DecimalExtensions
    {
        /// <summary>
        /// This rounds rather than truncates, with midpoints going away from zero: 2.345 becomes
        /// 2.35 and -2.345 becomes -2.35.
        /// </summary>
        public static decimal TruncarValor(this decimal self)
            => Math.Round(self, 2, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Builds a custom format string. With opcional, only the first two places are mandatory: 4
        /// places give "0.00##", so 1.5 prints "1.50" and 1.2345 prints "1.2345". Without opcional,
        /// 4 places give "0.0000".
        /// </summary>
        static string ConverterComCasasDecimais(this decimal valor, int casas, CultureInfo cultura, bool opcional = false)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= casas; i++)
                if (opcional && i > 2)  // a partir da segunda casa decimal, nao incluir 0
                    sb.Append("#");
                else
                    sb.Append("0");
            // The separator is added only when at least one place is requested. With 0 places the
            // format is "0", and the value prints as a rounded integer.
            if (sb.Length > 0)  // incluir separador decimal
                sb.Insert(0, ".");
            var format = "0" + sb.ToString();
            return valor.ToString(format, cultura);
        }

        /// <summary>
        /// en-US gives a dot decimal separator.
        /// </summary>
        public static string ConverterComCasasDecimais(this decimal valor, int casas, bool opcional = false)
            => ConverterComCasasDecimais(valor, casas, CultureInfo.CreateSpecificCulture("en-US"), opcional);

        /// <summary>
        /// A null value is formatted as zero.
        /// </summary>
        public static string ConverterComCasasDecimais(this decimal? d, int casas)
            => (d == null ? 0 : d.Value).ConverterComCasasDecimais(casas);

        public static string ConverterComCasasDecimaisBr(this decimal self)
            => self.ConverterComCasasDecimaisBr(2);

        /// <summary>
        /// pt-BR gives a comma separator, and the format has no grouping: 1234.5 with 2 places
        /// prints "1234,50".
        /// </summary>
        public static string ConverterComCasasDecimaisBr(this decimal self, int casas)
            => self.ConverterComCasasDecimais(casas, CultureInfo.CreateSpecificCulture("pt-BR"));

        public static string ConverterComCasasDecimaisBr(this decimal? self, int casas) 
            => (self ?? decimal.Zero).ConverterComCasasDecimaisBr(casas);

        /// <summary>
        /// G29 drops trailing zeros: 1.500m prints "1,5" in pt-BR.
        /// </summary>
        public static string TruncarZerosDireitaBr(this decimal self) 
            => self.ToString("G29", CultureInfo.CreateSpecificCulture("pt-BR"));

        public static string TruncarZerosDireitaBr(this decimal? self)
        {
            string retorno = string.Empty;
            if (self == null)
                return retorno;
            // Null returns an empty string.
            retorno = ((decimal)self).TruncarZerosDireitaBr();
            return retorno;
        }

        /// <summary>
        /// Converts a percentage into a factor: 15 gives 0.85 and 100 gives 0. Values above 100
        /// give a negative factor.
        /// </summary>
        public static decimal RetornarMultiplicador(this decimal self)
            => (100 - self) / 100;

        public static decimal RetornarMultiplicador(this decimal? self)
        {
            // Null is treated as 0% loss, so the multiplier is 1.
            decimal perdaPercentual = default;
            if (self != null)
                perdaPercentual = (decimal)self;
            return perdaPercentual.RetornarMultiplicador();
        }

        /// <summary>
        /// Builds text with a fixed decimal-digit count and a maximum width. It left-pads to that
        /// width and throws when the text is longer.
        /// </summary>
        public static string ParaTextoFormato(this decimal self, int tamanhoMaximo, byte nroDigitosDecimais, string separadorDecimal = ".", string prencimentoEsquerda = "0")
        {
            var culturaInvariante = new CultureInfo("en-US");

            // gerar parte inicial
            string valorFinal = self.ToString("G", culturaInvariante);
            valorFinal = valorFinal.Replace(",", "");
            var indexSeparadorDecimal = valorFinal.IndexOf(".");
            // When there is no decimal point, the whole string is the integer part.
            if (indexSeparadorDecimal < 0)
                indexSeparadorDecimal = valorFinal.Length;
            var valorFinalParteInteira = valorFinal.Substring(0, indexSeparadorDecimal);

            // gerar parte fracioanl
            var valorFinalParteDecimal = "";
            if (indexSeparadorDecimal + 1 < valorFinal.Length)
                valorFinalParteDecimal = valorFinal.Substring(indexSeparadorDecimal + 1);

            // Extra fractional digits are cut, not rounded: 12.345 with 2 digits gives "12.34".
            // Missing digits are filled with '0'.
            if (valorFinalParteDecimal.Length < nroDigitosDecimais)
                valorFinalParteDecimal = valorFinalParteDecimal.PadRight(nroDigitosDecimais, '0');
            else if (valorFinalParteDecimal.Length > nroDigitosDecimais)
                valorFinalParteDecimal = valorFinalParteDecimal.Substring(0, nroDigitosDecimais);

            valorFinal = $"{valorFinalParteInteira}{separadorDecimal}{valorFinalParteDecimal}";

            // The length check includes the integer part, the separator and the fraction.
            if (valorFinal.Length > tamanhoMaximo)
                throw new Exception($"Tamanho excedido (permitido: {tamanhoMaximo} - atual: {valorFinal.Length}");

            // Only the first character of prencimentoEsquerda is used. For example, 12.3 with
            // width 8, 2 digits and the defaults gives "12.30" and then "00012.30".
            if ((valorFinal.Length < tamanhoMaximo) && (!string.IsNullOrEmpty(prencimentoEsquerda)))
                valorFinal = valorFinal.PadLeft(tamanhoMaximo, Convert.ToChar(prencimentoEsquerda));

            return valorFinal;
        }

        /// <summary>
        /// Returns null when the value equals valor, for example 0 with valor 0. Otherwise it
        /// returns the value itself.
        /// </summary>
        public static decimal? RetornarNuloSe(this decimal self, decimal valor)
        {
            decimal? retorno = default;
            if (self != valor)
                retorno = self;
            return retorno;
        }

        public static decimal? RetornarNuloSe(this decimal? self, decimal valor)
        {
            decimal? retorno = default;
            // Null input stays null.
            if (self != null)
                retorno = ((decimal)self).RetornarNuloSe(valor);
            return retorno;
        }
    }
}
