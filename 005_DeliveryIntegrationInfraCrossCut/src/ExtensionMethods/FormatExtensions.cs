using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    public static class FormatExtensions
    {        
        /// <summary>
        /// Decomposes to FormD so accented letters split into a base letter plus combining marks,
        /// then drops the marks and upper-cases. Example: "ação" becomes "ACAO". Throws on null
        /// input.
        /// </summary>
        public static string ToAccentCaseInsensitive(this string s)
        {
            var ss = s.Normalize(System.Text.NormalizationForm.FormD);

            var sb = new StringBuilder();

            for (int i = 0; i < ss.Length; i++)
            {
                var c = ss[i];
                var uc = CharUnicodeInfo.GetUnicodeCategory(c);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(c);
                }
            }

            // ToUpper uses the current culture, so the result can differ between machines with
            // different culture settings.
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Remove espaços duplicados da string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string RemoveDuplicateSpaces(this string input)
        {
            if (!String.IsNullOrEmpty(input))
            {
                // Any run of whitespace, including tabs and line breaks, collapses to one space.
                // Leading and trailing spaces are kept, so callers trim separately.
                input = Regex.Replace(input, @"\s+", " ");
            }

            return input;
        }

        /// <summary>
        /// Remove os caracteres inválidos de uma string de JSON como aspas.
        /// </summary>
        /// <param name="input">String original.</param>
        /// <returns></returns>
        public static string ReplaceUnicodeQuotationsInJson(this string input)
        {
            // A run of several typographic quote marks becomes a single ASCII double quote,
            // because of the trailing plus in the pattern. Throws on null input.
            return Regex.Replace(input, @"[\u201C\u201D\u201E\u201F\u275D\u275E\u301D\u301E\u301F\uFF02]+", @"\""");
        }

        /// <summary>
        /// Remove caracteres especiais da string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveSpecialCharacters(this string str)
        {
            // Keeps only ASCII letters, digits, dot, underscore and space, so accented letters are
            // dropped, not converted. Call RemoverAcentuacao first to keep their base letters.
            // Throws on null input.
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Formato padrão yyyy-MM-ddTHH:mm:ss
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        public static string Formatar(this DateTime valor)
        {
            // The format has no offset or zone, so the value is written as stored whatever its
            // Kind. The separators follow the current culture.
            return string.Format("{0:yyyy-MM-ddTHH:mm:ss}", valor);
        }

        public static string Formatar(this DateTime valor, string fusoHorario)
        {
            // The zone text is appended as given, for example "-03:00" yields
            // "2024-01-05T10:30:00-03:00". It is not checked against the value's Kind.
            return string.Format("{0:yyyy-MM-ddTHH:mm:ss}{1}", valor, fusoHorario);
        }

        public static string Formatar(this DateTime? valor, string fusoHorario)
        {
            if (!valor.HasValue)
                return null;

            return Formatar(valor.Value, fusoHorario);
        }

        public static string FormatarData(this DateTime valor)
        {
            return string.Format("{0:yyyy-MM-dd}", valor);
        }

        /// <summary>
        /// Trunca o decimal na quantidade de casas informada
        /// </summary>
        /// <param name="d"></param>
        /// <param name="casas"></param>
        /// <returns></returns>
        public static decimal Truncar(this decimal d, int casas)
        {
            // The power is cast to int, so casas above 9 overflow the int, and negative casas give
            // a zero power and divide by zero. Example: 1.239m with casas 2 gives Truncate(123.9)
            // / 100 = 1.23.
            var potencia = (int)Math.Pow(10, casas);
            // Math.Truncate goes toward zero, so negative values also lose digits without
            // rounding: -1.239m becomes -1.23m.
            return Math.Truncate(d * potencia) / potencia;
        }

        /// <summary>
        /// Trunca o número nulável na quantidade de casas informada
        /// </summary>
        public static decimal? TruncarNullable(this decimal? self, int casas)
        {
            if (!self.HasValue)
                return null;

            return self.Value.Truncar(casas);
        }

        /// <summary>
        /// Trunca a parte decimal de um decimal em x casas, sem arredondar.
        /// </summary>
        /// <param name="elto">Valor a ser truncado.</param>
        /// <param name="casas">Casas a serem truncadas.</param>
        /// <returns></returns>
        public static decimal TruncarFracao(this decimal elto, int casas)
        {
            // Truncates by cutting the fraction's text instead of multiplying, so there is no
            // power of ten to overflow.
            decimal valorInteiro = Decimal.Truncate(elto);
            decimal valorDecimal = elto - valorInteiro;

            var cultura = new CultureInfo("en-US");
            // The en-US culture fixes the separator as a dot, so the IndexOf below works whatever
            // the current culture is.
            string valorDecimalString = valorDecimal.ToString(cultura.NumberFormat);
            int indiceSeparador = valorDecimalString.IndexOf(".");
            // No dot means the fraction is zero, so the value is returned unchanged.
            if (indiceSeparador < 0 || valorDecimalString == "") return elto;
            indiceSeparador++;
            if (indiceSeparador == valorDecimalString.Length) return elto;
            string valorDecimalTruncado = valorDecimalString.Substring(indiceSeparador);
            // Example: 5.6789m with casas 2 turns the fraction "0.6789" into "67", giving 5 + 0.67
            // = 5.67.
            if (valorDecimalTruncado.Length > casas) valorDecimalTruncado = valorDecimalTruncado.Substring(0, casas);
            // The fraction text of a negative value starts with "-0.", so the digits after the dot
            // are taken without the sign and the sign is put back below.
            valorDecimal = Convert.ToDecimal("0." + valorDecimalTruncado, cultura.NumberFormat);
            if (elto < 0) valorDecimal = -valorDecimal;
            return valorInteiro + valorDecimal;
        }

        /// <summary>
        /// Trunca o número nulável na quantidade de casas informada
        /// </summary>
        public static decimal Truncar(this decimal? d, int casas)
        {
            // A null value is treated as zero, so this always returns a number, unlike
            // TruncarNullable.
            return d.GetValueOrDefault().Truncar(casas);
        }

        /// <summary>
        /// Remove a acentuação da string
        /// </summary>
        /// <param name="valor">String com as acentuações</param>
        /// <returns>String sem acentuação</returns>
        public static string RemoverAcentuacao(this string valor)
        {
            // Caso esteja nulo, retorna
            if (valor == null)
                return null;

            // Se estiver em ""/branco retorna ""
            if (string.IsNullOrEmpty(valor.Trim()))
                return string.Empty;

            // Converte para bytes o e readequa para caratenado normal
            var bytesISO = Encoding.GetEncoding("iso-8859-8").GetBytes(valor);
            // Bytes from the legacy code page are read as UTF-8. This only gives the intended text
            // when every byte is below 128.
            return Encoding.UTF8.GetString(bytesISO);
        }

        /// <summary>
        /// Trata a string para que apenas as letras iniciais sejam maiúsculas para cada palavra.
        /// </summary>
        /// <param name="valor">String no formato original</param>
        /// <returns>String com apenas as maiúculas em cada palavra</returns>
        public static string IniciaisMaiscula(this string valor)
        {
            // Caso esteja nulo, retorna
            if (valor == null)
                return null;

            // ToTitleCase leaves words that are already all upper-case unchanged, so call ToLower
            // first to normalise them.
            var tInfo = new CultureInfo("pt-BR", false).TextInfo;
            return tInfo.ToTitleCase(tInfo.ToLower(valor));
        }

        public static string SubstituirCaracteresXml(this string valor)
        {
            // Caso esteja nulo, retorna
            if (valor == null)
                return null;

            // The ampersand must be replaced first. Otherwise the ampersands in the entities added
            // below would be escaped again.
            valor = valor.Replace("&", "&amp;");
            valor = valor.Replace("<", "&lt;");
            valor = valor.Replace(">", "&gt;");
            valor = valor.Replace("\"", "&quot;");
            valor = valor.Replace("'", "&#39;");

            return valor;
        }

        /// <summary>
        /// The order matters. Accents are removed before the filter, so their base letters survive,
        /// and hyphens become spaces so words stay apart. Duplicate spaces are collapsed after the
        /// filter, because removed characters can leave gaps.
        /// </summary>
        public static string TratarCaracteresEspeciais(this string valor)
        {
            // Caso esteja nulo, retorna
            if (valor == null)
                return null;

            // Remover todas as acentuações
            valor = RemoverAcentuacao(valor);

            // Substituir hifens por espaços
            valor = valor.Replace("-", " ");

            // Remover caracteres inválidos
            valor = RemoveSpecialCharacters(valor);

            // Remover espaços duplicados pelo Trim
            valor = RemoveDuplicateSpaces(valor);

            // Remover espaços do início e fim da string
            valor = valor.Trim();

            return valor;
        }

        /// <summary>
        /// Unlike TratarCaracteresEspeciais, this keeps every other character and only escapes XML
        /// markup. Duplicate spaces are not collapsed.
        /// </summary>
        public static string TratarCaracteresEspeciaisXml(this string valor)
        {
            // Caso esteja nulo, retorna
            if (valor == null)
                return null;

            // Remover todas as acentuações
            valor = RemoverAcentuacao(valor);

            // Substituir hifens por espaços
            valor = valor.Replace("-", " ");

            // Remover caracteres inválidos
            valor = SubstituirCaracteresXml(valor);

            // Remover espaços do início e fim da string
            valor = valor.Trim();

            return valor;
        }

        /// <summary>
        /// Formata a inner query string para envio na API. 
        /// </summary>
        /// <returns></returns>
        public static string FormatarQueryString(this IList<string> itens)
        {
            return FormatarQueryString(itens.ToArray());
        }

        public static string FormatarQueryString(this string[] itens)
        {
            return itens.Concatenar("&", true);
        }
    }
}
