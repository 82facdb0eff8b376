/*
 * Extension methods that format dates as ISO 8601-style text, truncate decimals without rounding,
 * and clean strings for display, XML or query strings. TratarCaracteresEspeciais and its XML
 * variant both begin with RemoverAcentos. The XML variant then escapes through
 * SubstituirCaracteresXml. Nullable overloads either return null or treat null as zero, depending
 * on the method.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace CALVONO.Common {
    /// <summary>
    /// Classe com ferramentas uteis de formatação
    /// </summary>
    public static class FormatacaoHelper {
        public static string Formatar(this DateTime valor) {
            // ISO8601
            return string.Format("{0:yyyy-MM-ddTHH:mm:ss}", valor);
        }

        /// <summary>
        /// The zone text is appended verbatim after the seconds, so the caller passes it already
        /// formatted, such as "-03:00".
        /// </summary>
        public static string Formatar(this DateTime valor, string fusoHorario) {
            // ISO8601
            return string.Format("{0:yyyy-MM-ddTHH:mm:ss}{1}", valor, fusoHorario);
        }

        public static string Formatar(this DateTime? valor, string fusoHorario) {
            if (!valor.HasValue)
                return null;

            return valor.Value.Formatar(fusoHorario);
        }

        public static string FormatarData(this DateTime valor) {
            // ISO8601
            return string.Format("{0:yyyy-MM-dd}", valor);
        }

        public static decimal Truncar(this decimal d, int casas) {
            // The factor 10^casas is cast to int, so casas from 0 to 9 keep it exact. Example:
            // 12.3456 with 2 places becomes 1234.56, truncates to 1234 and divides back to 12.34.
            // Negatives truncate toward zero, so -12.3456 gives -12.34.
            var m = (int)Math.Pow(10d, casas);
            return Math.Truncate(d * m) / m;
        }

        public static decimal Truncar(this decimal? d, int casas) {
            // Null is read as 0, so the result is 0 rather than null; TruncarNullable keeps null
            // instead.
            return d.GetValueOrDefault().Truncar(casas);
        }

        public static decimal? TruncarNullable(this decimal? self, int casas) {
            // self means "this" or "Me" in .NET
            if (!self.HasValue)
                return null;
            return self.Value.Truncar(casas);
        }

        public static decimal TruncarFracao(this decimal elto, int casas) {
            // Holds the integer part, while the fraction is cut as en-US text. Example: 12.3456
            // with 2 places turns 0.3456 into "0.3456", the digits "3456" are cut to "34", and 12
            // + 0.34 gives 12.34.
            decimal fracao = decimal.Truncate(elto);
            decimal parteDecimal = elto - fracao;
            CultureInfo cultureEtoUs = new CultureInfo("en-US");
            string strdec = parteDecimal.ToString(cultureEtoUs.NumberFormat);
            int pfracao = strdec.IndexOf(".");

            //se n decimal ou "vazio" retorna sem processo 
            if (pfracao < 0 || strdec == "")
                return elto;

            pfracao++;
            //se decimal "vazio" retorna sem processo 
            if (pfracao == strdec.Length)
                return elto;

            String strTruncQtd = strdec.Substring(pfracao); //recorta casas antes do arredondamento
            if (strTruncQtd.Length > casas)
                strTruncQtd = strTruncQtd.Substring(0, casas);

            parteDecimal = Convert.ToDecimal("0." + strTruncQtd, cultureEtoUs.NumberFormat);

            // The text of -0.3456 also yields the digits "34", so the sign is reapplied here: -12
            // - 0.34 gives -12.34.
            return elto < 0 ? fracao - parteDecimal : fracao + parteDecimal;
        }

        public static string RemoverAcentos(this string valor) {
            if (valor == null)
                return null;
            if (string.IsNullOrEmpty(valor.Trim()))
                return string.Empty;
            // The text is encoded with the ISO-8859-8 code page and the bytes are read back as
            // UTF-8. The output therefore depends on how that code page maps each character.
            var bytes = Encoding.GetEncoding("iso-8859-8").GetBytes(valor);
            return Encoding.UTF8.GetString(bytes);
        }

        public static string IniciaisMaiscula(this string valor) {
            if (valor == null) {
                return null;
            }
            // useUserOverride false keeps user culture settings out. ToTitleCase leaves
            // all-uppercase words as they are, so the text is lower-cased first: "joão da SILVA"
            // gives "João Da Silva".
            CultureInfo us = new CultureInfo("pt-BR", false);
            return us.TextInfo.ToTitleCase(us.TextInfo.ToLower(valor));
        }

        public static string SubstituirCaracteresXml(this string valor) {
            if (valor == null)
                return null;
            // The ampersand is escaped first. If it ran later, it would re-escape the entities
            // made below, turning "<" into "&amp;lt;".
            valor = valor.Replace("&", "&amp;");
            valor = valor.Replace("<", "&lt;");
            valor = valor.Replace(">", "&gt;");
            valor = valor.Replace("\"", "&quot;");
            valor = valor.Replace("\'", "&#39;");
            return valor;
        }

        public static string TratarCaracteresEspeciais(this string valor) {
            if (valor == null)
                return null;
            // Hyphens become spaces before Helper.RemoveSpecialCharacters runs. The
            // duplicate-space step and Trim come last so they see every space added earlier.
            valor = valor.RemoverAcentos();
            valor = valor.Replace("-", " ");
            valor = Helper.RemoveSpecialCharacters(valor);
            valor = Helper.RemoveDuplicateSpaces(valor);
            valor = valor.Trim();
            return valor;
        }

        public static string TratarCaracteresEspeciaisXml(this string valor) {
            if (valor == null)
                return null;
            valor = valor.RemoverAcentos();
            valor = valor.Replace("-", " ");
            // Escaping comes after accent removal, so the inserted entities never go through the
            // code-page round trip.
            valor = valor.SubstituirCaracteresXml();
            valor = valor.Trim();
            return valor;
        }

        public static string FormatarQueryString(this IList<string> itens) {
            return itens.ToArray().FormatarQueryString();
        }

        public static string FormatarQueryString(this string[] itens) {
            return itens.Concatenar("&");
        }

        public static string Concatenar(this string[] itens, string caractere) {
            var sb = new StringBuilder();
            for (int i = 0; i < itens.Length; i++) {
                // Null and empty items are skipped. For example, {"a", "", "b"} joined with "&"
                // gives "a&b".
                if (!string.IsNullOrEmpty(itens[i])) {
                    sb.Append(itens[i]);
                    if (i < itens.Length - 1)
                        sb.Append(caractere);
                }
            }
            return sb.ToString();
        }

        public static string RemoverDiacritico(this string text) {
            // FormD splits accented letters into a base letter plus a combining mark. The marks
            // are dropped and FormC recomposes the rest, so "ação" gives "acao".
            var normalizedString = text.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();

            foreach (var c in normalizedString) {
                var unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(c);
                if (unicodeCategory != UnicodeCategory.NonSpacingMark) {
                    stringBuilder.Append(c);
                }
            }

            return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
