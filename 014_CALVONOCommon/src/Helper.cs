using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace CALVONO.Common
{
    public static class Helper
    {
        public const string RAZAO_SOCIAL = "Exemplo Sistemas S.A.";
        public const string NOME_FANTASIA = "Sistema Exemplo";
        public const string CNPJ = "00.000.000/0000-00";
        public const string HORARIO_COMERCIAL = "Segunda a Sexta, das 9h às 21h (aos sábados plantão emergencial)";
        public const int NUMERO_DOWNLOADS = 100;

        public const int PRAZO_APPS = 10;

        public const string CAMINHO_FOTOS_MOBILE = @"C:\Sites\ComandaMobile\Content\Images\Cardapio";

        public static string NomeEstacao => Environment.MachineName;

        #region Criptografia
        public static void CopyProperties(this object source, object destination)
        {
            if (source == null || destination == null)
                throw new Exception("Source or/and Destination Objects are null");

            var typeDest = destination.GetType();

            // A property is copied only when the destination has a same-named property whose
            // setter is not private and not static, and whose type can accept the source type.
            // Anything else is skipped silently.
            var srcProps = from srcProp in source.GetType().GetProperties()
                           let targetProperty = typeDest.GetProperty(srcProp.Name)
                           where srcProp.CanRead
                                 && targetProperty != null
                                 && targetProperty.GetSetMethod(true) != null
                                 && !targetProperty.GetSetMethod(true).IsPrivate
                                 && (targetProperty.GetSetMethod(true).Attributes & MethodAttributes.Static) == 0
                                 && targetProperty.PropertyType.IsAssignableFrom(srcProp.PropertyType)
                           select new { sourceProperty = srcProp, targetProperty = targetProperty };

            foreach (var props in srcProps)
            {
                // References are assigned directly, so reference-type properties end up shared
                // between source and destination.
                props.targetProperty.SetValue(destination, props.sourceProperty.GetValue(source, null), null);
            }
        }
        public static bool IsEmailValid(this string email)
        {
            // The DataAnnotations check is loose: it accepts many strings that only look like an
            // address.
            if (String.IsNullOrEmpty(email))
                return false;
            if (new System.ComponentModel.DataAnnotations.EmailAddressAttribute().IsValid(email))
                return true;
            return false;
        }
        public static string Encrypt(this string stringToEncrypt, string key)
        {
            if (string.IsNullOrEmpty(stringToEncrypt))
            {
                throw new ArgumentException("An empty string value cannot be encrypted.");
            }
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Cannot encrypt using an empty key. Please supply an encryption key.");
            }

            // The key string is used as the name of the CSP key container, not as key material.
            // The same name always reopens the same persisted RSA key pair, so Decrypt must run
            // with the same name, and on a machine and account that can reach that container.
            var cspp = new CspParameters { KeyContainerName = key };

            var rsa = new RSACryptoServiceProvider(cspp) { PersistKeyInCsp = true };

            // The true argument selects OAEP padding, which Decrypt must match. RSA can encrypt
            // only a short UTF-8 payload; longer input throws a CryptographicException.
            var bytes = rsa.Encrypt(Encoding.UTF8.GetBytes(stringToEncrypt), true);
            // The output is hex pairs joined by "-", for example "0A-FF-1C", which is the format
            // Decrypt splits on.
            return BitConverter.ToString(bytes);
        }

        public static string Decrypt(this string stringToDecrypt, string key)
        {
            if (string.IsNullOrEmpty(stringToDecrypt))
                throw new ArgumentException("An empty string value cannot be encrypted.");

            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("Cannot decrypt using an empty key. Please supply a decryption key.");

            var cspp = new CspParameters { KeyContainerName = key };

            var rsa = new RSACryptoServiceProvider(cspp) { PersistKeyInCsp = true };

            var decryptArray = stringToDecrypt.Split(new[] { "-" }, StringSplitOptions.None);
            // Each part is read as a hex byte. Any part that is not two hex digits makes
            // byte.Parse throw.
            var b = Array.ConvertAll(decryptArray, s => Convert.ToByte(byte.Parse(s, System.Globalization.NumberStyles.HexNumber)));

            var decryptByteArray = rsa.Decrypt(b, true);

            return Encoding.UTF8.GetString(decryptByteArray);
        }

        private static string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            IdnMapping idn = new IdnMapping();

            // Group 1 is kept as-is and group 2 is converted to its ASCII (punycode) form, so the
            // regex that calls this must define both groups.
            string domainName = match.Groups[2].Value;
            domainName = idn.GetAscii(domainName);
            return match.Groups[1].Value + domainName;
        }
        #endregion

        #region String
        /// <summary>
        /// Deixa a primeira letra maiuscula na string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToUpperFirstChar(this string input)
        {
            if (String.IsNullOrEmpty(input))
                return input;

            return input.First().ToString().ToUpper() + input.Substring(1);
        }

        /// <summary>
        /// Deixa a primeiro letrar de todas as palavras da frase em maiuscula
        /// </summary>
        /// <param name="input"></param>
        /// <param name="ignores">Tem que estar em minuscula</param>
        /// <param name="tamanhoMinino">Tamanho minimo da palavra para aplicar o ToUpperFirstChar()</param>
        /// <returns></returns>
        public static string ToUpperAllFirstChar(this string input, string[] ignores = null, int tamanhoMinino = 2)
        {
            if (String.IsNullOrEmpty(input))
                return input;

            if (ignores == null)
                ignores = new[] { "de", "do", "dos", "da", "das", "e" };

            // The whole input is lower-cased first, so words that are ignored or short stay lower
            // case even if they were capitalized. Splitting on single spaces keeps empty entries,
            // so repeated spaces survive the Join.
            var ar = input.ToLower().Split(' ');
            for (int i = 0; i < ar.Length; i++)
            {
                // The ignore list is compared with the lower-cased word, which is why its entries
                // must be in lower case. Words of length tamanhoMinino or less are left as they
                // are; with the default 2 "rua" is capitalized but "av" is not.
                if (!ignores.Contains(ar[i]) && ar[i].Length > tamanhoMinino)
                {
                    ar[i] = ar[i].ToUpperFirstChar();
                }
            }
            return String.Join(" ", ar);
        }

        /// <summary> 
        /// Replaces the last occurrence of a Substring
        /// </summary>
        /// <param name="Source">String to search</param>
        /// <param name="Find">String that will be searched for</param>
        /// <param name="Replace">String that will replace the found string.</param>
        /// <returns>string</returns>
        public static string ReplaceLastOccurrence(this string Source, string Find, string Replace)
        {
            // LastIndexOf(string) uses culture-sensitive comparison.
            int place = Source.LastIndexOf(Find);

            if (place == -1)
                return Source;

            return Source.Remove(place, Find.Length).Insert(place, Replace);
        }

        /// <summary> 
        /// Retorna o último caractere de uma string, Ex: arroz = z 
        /// </summary>
        /// <param name="temp">Cadeia de Caracteres</param> 
        public static string ReturnLastCharacter(this string temp)
        {
            if (!String.IsNullOrEmpty(temp))
                return temp.Substring(temp.Length - 1, 1);
            else
                return "";
        }

        /// <summary>
        /// Conta o número de palavras de uma string.
        /// </summary>
        /// <param name="texto"></param>
        /// <returns></returns>
        public static int NumberOfWords(this string texto)
        {
            if (texto == null) return 0;

            var charEmpty = new[] { ' ', '\r', '\n' };
            return texto.Split(charEmpty, StringSplitOptions.RemoveEmptyEntries).Length;    // the result
        }

        /// <summary>
        /// Tem como objetivo retornar somente uma parte de uma string. Por exemplo, da string (02/123/123/12-4) 
        /// somente a sub-string antes do "-" e retorna (ou seja, (02/123/123/12))
        /// </summary>
        /// <param name="text"></param>
        /// <param name="stopAt"></param>
        /// <returns></returns>
        public static string GetUntilOrEmpty(this string text, string stopAt = "-")
        {
            if (!String.IsNullOrWhiteSpace(text))
            {
                int charLocation = text.IndexOf(stopAt, StringComparison.Ordinal);

                // A separator at position 0 also returns empty, not just a missing one. Only the
                // first occurrence is used.
                if (charLocation > 0)
                {
                    return text.Substring(0, charLocation);
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Tem como objetivo retornar somente uma parte de uma string. Por exemplo, da string (02/123/123/12-4) 
        /// somente a sub-string depois do "-" e retorna (ou seja, (4)) |  casas = 2
        /// </summary>
        /// <param name="text"></param>
        /// <param name="afterAt"></param>
        /// <param name="casas">Número de casas anteriores a ser retornado</param>
        /// <returns></returns>
        public static string GetAfter(this string text, string afterAt = "-", int casas = 1)
        {
            if (!String.IsNullOrWhiteSpace(text))
            {
                int charLocation = text.IndexOf(afterAt, StringComparison.Ordinal);
                var lastIndex = text.LastIndexOf(afterAt);

                // The presence test uses the first occurrence but the cut uses the last, so
                // "a-b-c" returns "c". casas is the offset past the start of the separator, and
                // with the default of 1 it suits a one-character separator.
                if (charLocation > 0)
                {
                    return text.Substring(lastIndex + casas);
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Remove os acentuação e forçar o caractere para upper
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ToAccentCaseInsensitive(this string s)
        {
            // Null becomes an empty string, and text that is only whitespace also becomes empty.
            s = s.ToStringOrEmptyString();
            // FormD splits accented letters into a base letter and a combining mark. Dropping the
            // marks turns "ção" into "cao".
            var normalizedString = s.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                char c = normalizedString[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }
            return stringBuilder.ToString().ToUpper();
        }

        /// <summary>
        /// Remove espaços duplicados ou mais entre as palavras de uma frase ou palavra
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string RemoveDuplicateSpaces(this string input)
        {
            if (!String.IsNullOrEmpty(input))
                input = Regex.Replace(input, @"\s+", " ");
            return input;
        }

        public static string ReplaceUnicodeQuotationsInJson(this string input)
        {
            var pattern = @"[\u201C\u201D\u201E\u201F\u275D\u275E\u301D\u301E\u301F\uFF02]+";//Todo caractere unicode de aspas
            return Regex.Replace(input, pattern, @"\""");
        }

        /// <summary>
        /// Remove caracteres especiais  de uma string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveSpecialCharacters(this string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                // Only ASCII letters, digits, dot, underscore and space are kept, so accented
                // letters are removed rather than stripped of their accents. Null input throws.
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public static string FormatarTelefone(this string input)
        {
            var ret = "";

            // The formats are chosen by digit count: 8 is a landline number, 9 a mobile number,
            // and 10 or 11 include a two-digit area code. For example, "11987654321" becomes "(11)
            // 98765-4321". Any other length comes back as digits only.
            input = input.RetornaNumerosApenas();
            switch (input.Length)
            {
                case 8:
                    ret = input.Substring(0, 4) + "-" + input.Substring(4, 4);
                    break;
                case 9:
                    ret = input.Substring(0, 5) + "-" + input.Substring(5, 4);
                    break;
                case 10:
                    ret = "(" + input.Substring(0, 2) + ") " + input.Substring(2, 4) + "-" + input.Substring(6, 4);
                    break;
                case 11:
                    ret = "(" + input.Substring(0, 2) + ") " + input.Substring(2, 5) + "-" + input.Substring(7, 4);
                    break;
                default:
                    ret = input;
                    break;

            }

            return ret;
        }

        /// <summary>
        /// Verifica se CPF é válido
        /// </summary>
        /// <param name="vrCPF"></param>
        /// <returns></returns>
        public static bool ValidaCPF(this string vrCPF)
        {
            if (string.IsNullOrEmpty(vrCPF))
                return false;

            string valor = vrCPF.Replace(".", "");
            valor = valor.Replace("-", "");

            if (valor.Length != 11)
                return false;

            bool igual = true;
            // The loop stops at the first digit that differs from the first one. An all-equal
            // number such as 11111111111 passes the arithmetic, so it is rejected here.
            for (int i = 1; i < 11 && igual; i++)
                if (valor[i] != valor[0])
                    igual = false;

            if (igual || valor == "12345678909")
                return false;

            // int.Parse throws on any non-digit left after removing dots and hyphens. Spaces and
            // slashes are not stripped, so they throw rather than return false.
            int[] numeros = new int[11];

            for (int i = 0; i < 11; i++)
                numeros[i] = int.Parse(
                    valor[i].ToString());

            int soma = 0;
            // The first check digit weights the nine base digits by 10 down to 2. For example, a
            // sum of 100 gives 100 % 11 = 1, so the digit must be 0.
            for (int i = 0; i < 9; i++)
                soma += (10 - i) * numeros[i];

            int resultado = soma % 11;

            // A remainder of 0 or 1 maps to check digit 0; any other remainder r maps to 11 - r.
            if (resultado == 1 || resultado == 0)
            {
                if (numeros[9] != 0)
                    return false;
            }
            else if (numeros[9] != 11 - resultado)
                return false;

            soma = 0;
            // The second check digit weights the first ten digits, including the first check
            // digit, by 11 down to 2.
            for (int i = 0; i < 10; i++)
                soma += (11 - i) * numeros[i];

            resultado = soma % 11;

            if (resultado == 1 || resultado == 0)
            {
                if (numeros[10] != 0)
                    return false;
            }
            else
                if (numeros[10] != 11 - resultado)
                return false;

            return true;
        }

        /// <summary>
        /// Verifica o CNPJ passado por parâmetro, retorna TRUE se CNPJ ok
        /// </summary>
        /// <param name="cnpj"></param>
        /// <returns></returns>     
        public static bool ValidaCNPJ(this string cnpj)
        {
            //Caso o CNPJ seja nulo retorna falso
            if (string.IsNullOrEmpty(cnpj))
                return false;

            // These are the weights for the first CNPJ check digit over twelve digits. The second
            // set adds a leading 6 to cover thirteen digits.
            int[] multiplicador1 = new int[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new int[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            //Remove espaços do início e fim da string
            cnpj = cnpj.Trim();

            //Remove os caracteres de formatação -> Pontos, barra e travessão
            cnpj = cnpj.Replace(".", "").Replace("-", "").Replace("/", "");

            //Caso a quantidade de caracteres seja diferente de 14 já seria inválido o CNPJ
            if (cnpj.Length != 14)
                return false;

            //Variável que irá armazenar os números
            int soma = 0;

            //Pegar os 12 primeiros números do CNPJ passado por parâmetro
            string tempCnpj = cnpj.Substring(0, 12);

            //Efetua o cálculo do Dígito 1 (Primeiro dígito, formado pelos primeiros 12 números)
            for (int i = 0; i < 12; i++)
                soma += int.Parse(tempCnpj[i].ToString()) * multiplicador1[i];

            //Calcula o resto da divisão: caso seja <2, recebe 0, caso contrário recebe 11 - resto da divisão
            int resto = (soma % 11);
            // A remainder below 2 becomes 0; otherwise the digit is 11 minus the remainder. For
            // example, a sum of 200 gives 200 % 11 = 2, so the digit is 9.
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            //ToString para concatenar com o restante do cnpj
            string digito = resto.ToString();

            //Concatena o número
            tempCnpj += digito;

            //Reinicializa o contador para calcular agora o segundo número
            soma = 0;

            //Efetua o cálculo do Dígito 2 (Segundo dígito, formado pelos primeiros 13 números)
            for (int i = 0; i < 13; i++)
                soma += int.Parse(tempCnpj[i].ToString()) * multiplicador2[i];

            //Calcula o resto da divisão: caso seja <2, recebe 0, caso contrário recebe 11 - resto da divisão
            resto = (soma % 11);
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            //Concatena o segundo número
            digito += resto;

            //Efetua a comparação dos dígitos calculados com o CNPJ passado no parametro (pra ver se é valido)
            return cnpj.EndsWith(digito);
        }

        /// <summary>
        /// Verifica se o CPF e CNPJ são válidos
        /// </summary>
        /// <param name="documento"></param>
        /// <returns></returns>
        public static bool ValidaCPFouCNPJ(this string documento) =>  ValidaCNPJ(documento) || ValidaCPF(documento);

        /// <summary>
        /// Formata a string indo
        /// </summary>
        /// <param name="CNPJ"></param>
        /// <returns></returns>
        public static string FormatarCNPJ(this string CNPJ) => Convert.ToUInt64(CNPJ.RetornaNumerosApenas()).ToString(@"00\.000\.000\/0000\-00");

        /// <summary>
        /// Formata a string indo
        /// </summary>
        /// <param name="CPF"></param>
        /// <returns></returns>
        public static string FormatarCPF(this string CPF) => Convert.ToUInt64(CPF.RetornaNumerosApenas()).ToString(@"000\.000\.000\-00");

        /// <summary>
        /// Formata a string indo
        /// </summary>
        /// <param name="CEP"></param>
        /// <returns></returns>
        public static string FormatarCEP(this string CEP) => FormatarCEP(Convert.ToInt32(CEP.RetornaNumerosApenas()));

        /// <summary>
        /// Formata a string indo
        /// </summary>
        /// <param name="CEP"></param>
        /// <returns></returns>
        public static string FormatarCEP(this int CEP) => CEP.ToString(@"00000\-000");

        /// <summary>
        /// Formata o CPF ou CNPJ passado por parametro
        /// </summary>
        /// <param name="CPFouCNPJ"></param>
        /// <returns></returns>
        public static string FormatarCPFouCNPJ(this string CPFouCNPJ) => CPFouCNPJ.RetornaNumerosApenas().Length <= 11 ? CPFouCNPJ.FormatarCPF() : CPFouCNPJ.FormatarCNPJ();

        public static string Base64Encode(this string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        public static string Base64Decode(this string base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// Converte string em Base 64 url amigável
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string Base64UrlEncode(this string plainText) => Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        /// <summary>
        /// Converte string de Base 64 url amigável par uma string
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string Base64UrlDecode(this string plainText)
        {
            // Replace chars that aren't valid Base64
            var padded = plainText.Replace('_', '/').Replace('-', '+');

            // Pad with trailing '='s
            switch (plainText.Length % 4)
            {
                case 0: break; // No pad chars in this case
                case 2: padded += "=="; break; // Two pad chars
                case 3: padded += "="; break; // One pad char
            }

            // Standard base64 decoder
            var bytes = Convert.FromBase64String(padded);
            // Base64UrlEncode encodes with UTF-8, so the decoded bytes are read here as UTF-8.
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Veridica se a string passada por parâmetro é só feito os dígitos númerios
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsNumber(this string input)
        {
            if (String.IsNullOrEmpty(input)) return false;

            return Regex.IsMatch(input, @"^\d+$");
        }

        /// <summary>
        /// Converte DateTime em Timestamp do JavaScript
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static long ToJavascriptTimestamp(this DateTime input)
        {
            // Ticks counted from the parsed base date are divided by 10000 to turn 100 ns ticks
            // into milliseconds. The input is shifted forward by one second before subtracting.
            TimeSpan span = new TimeSpan(DateTime.Parse("1/1/1970").Ticks);
            DateTime time = input.AddSeconds(1).Subtract(span);
            return time.Ticks / 10000;
        }

        public static string ToJavascriptString(this DateTime input)
        {
            return input.ToString("MM/dd/yyyy");
        }
        #endregion

        #region Data

        public static string TempoToString(this TimeSpan duracao)
        {
            if (duracao < TimeSpan.FromMinutes(1)) {
                // Custom TimeSpan formats print components without rolling them up, so each branch
                // starts from the largest unit that is not zero. A negative duration is below one
                // minute and prints only its seconds part.
                return duracao.ToString("s's'");
            }
            if (duracao < TimeSpan.FromHours(1))
            {
                return duracao.ToString("m'm 's's'");
            }
            if (duracao < TimeSpan.FromDays(1))
            {
                return duracao.ToString("h'h 'm'm 's's'");
            }

            return duracao.ToString("d'd 'h'h 'm'm 's's'");
        }

        public static string TempoToStringIgnoreSegundos(this TimeSpan duracao)
        {
            if (duracao < TimeSpan.FromMinutes(1))
            {
                return "0m";
            }
            if (duracao < TimeSpan.FromHours(1))
            {
                return duracao.ToString("m'm'");
            }
            if (duracao < TimeSpan.FromDays(1))
            {
                return duracao.ToString("h'h 'm'm'");
            }

            return duracao.ToString("d'd 'h'h 'm'm'");
        }

        /// <summary>
        /// Retorna a diferença entre uma data e a data de referencia em horas e minutos.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="dateTimeRef"></param>
        /// <returns></returns>
        public static string ToDateTimeDiffAmigavel(this DateTime dateTime, DateTime dateTimeRef, bool completa = false)
        {
            TimeSpan dateInt = dateTimeRef.Subtract(dateTime);
            // Differences under 10 seconds, including negative ones, give an empty string.
            if (dateInt.TotalSeconds < 10) return "";

            if (completa)
                return dateInt.ToString((dateInt.Days > 0 ? @"%d' dia" + (dateInt.Days > 1 ? @"s '" : @" '") : "") +
                    (dateInt.Hours > 0 ? @"%h'h '" : "") +
                    (dateInt.Minutes > 0 ? @"%m'min '" : "") +
                    (dateInt.Seconds > 0 ? @"%s's '" : "")).Trim();

            // Without completa, only the largest non-zero unit is shown; for example, 1 day 3
            // hours gives "1 dia".
            return dateInt.ToString(dateInt.Days > 0 ? @"%d' dia" + (dateInt.Days > 1 ? @"s '" : @" '") :
                dateInt.Hours > 0 ? @"%h'h '" :
                dateInt.Minutes > 0 ? @"%m'min '" :
                dateInt.Seconds > 0 ? @"%s's '" : "").Trim();
        }

        /// <summary>
        /// Retorna a diferença entre uma data e a data de referencia em horas e minutos.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="dateTimeRef"></param>
        /// <returns></returns>
        public static string ToDateTimeDiffAmigavelV2(this DateTime dateTime, DateTime dateTimeRef)
        {
            // The difference is measured from the reference argument. A reference before the date
            // gives a negative span, which falls to the seconds format and shows only its seconds
            // part, without a sign.
            DateTime now = dateTimeRef;
            var timeDiff = now.Subtract(dateTime);

            var formatString = timeDiff.Days >= 1
                ? @"d'.'hh'h'mm'm'ss's'"
                : timeDiff.TotalHours >= 1
                    ? @"h'h'mm'm'ss's'"
                    : timeDiff.TotalMinutes >= 1
                        ? @"m'm'ss's'"
                        : @"s's'";

            return timeDiff.ToString(formatString);
        }

        /// <summary>
        /// Retorna a diferença de duas datas.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="dateTimeRef"></param>
        /// <returns></returns>
        public static string ToDateDiff(this DateTime dateTime, DateTime dateTimeRef)
        {
            var start = new DateTime(1, 1, 1);
            TimeSpan diff = dateTimeRef - dateTime;
            // Adding the span to year 1 turns it into calendar years, months and days. The months
            // follow the calendar starting in January, not the real dates. A negative span throws.
            int anos = ((start + diff).Year - 1);
            int meses = ((start + diff).Month - 1);
            int dias = ((start + diff).Day);

            if (anos > 0)
                return (anos.ToString() + (meses > 0 ? "a e " + meses.ToString() + "m" : " ano" + (anos > 1 ? "s" : ""))).Trim();
            else if (meses > 0)
                return ((meses > 0 ? meses.ToString() + " mês" + (meses > 1 ? @"es " : @" ") : "")).Trim().Replace("mêses", "meses");
            else
                return ((dias > 0 ? dias.ToString() + " dia" + (dias > 1 ? @"s " : @" ") : "")).Trim();
        }

        /// <summary>
        /// Adiciona dias defirencas de acordo com o dia de trabalho
        /// </summary>
        /// <param name="date"></param>
        /// <param name="workingDays">Passar positivo (+) ou Negativo (-)</param>
        /// <returns></returns>
        public static DateTime AddWorkDays(this DateTime date, int workingDays)
        {
            var direction = workingDays < 0 ? -1 : 1;
            var newDate = date;

            // workingDays moves one step toward zero only on a weekday that is not a holiday, so
            // weekends and holidays are skipped. A start of 0 returns the date unchanged.
            while (workingDays != 0)
            {
                newDate = newDate.AddDays(direction);

                if (newDate.DayOfWeek != DayOfWeek.Saturday
                    && newDate.DayOfWeek != DayOfWeek.Sunday
                    && !newDate.IsHoliday())
                {
                    workingDays -= direction;
                }
            }
            return newDate;
        }

        /// <summary>
        /// Pega o próximo dia útil válido
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime NextWorkDay(this DateTime date)
        {
            var result = date;
            // Each call moves forward one day through the recursion until it reaches a weekday
            // that is not a holiday. A date that is already a working day is returned with its
            // time unchanged.
            if (result.IsHoliday() || result.IsWeekend())
            {
                result = date.AddDays(1);
                result = NextWorkDay(result);
            }
            return result;
        }

        /// <summary>
        /// Verifica se a data é sábado ou domingo
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool IsWeekend(this DateTime data)
        {
            if (data.DayOfWeek != DayOfWeek.Sunday && data.DayOfWeek != DayOfWeek.Saturday)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Verifica se a data é feriado 
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static bool IsHoliday(this DateTime date)
        {
            // Fixed dates and the year's movable dates are compared with the date part only, so
            // any time of day on a holiday matches.
            int year = date.Year;
            // The movable holidays (Carnival Tuesday, Good Friday, Easter, Corpus Christi) come
            // from FeriadoMovelHelper for the same year.
            var c = new FeriadoMovelHelper(year);
            List<DateTime> holidays = new List<DateTime>()
            {
                new DateTime( year, 1, 1),
                new DateTime( year, 4, 21),
                new DateTime( year, 5, 1),
                new DateTime( year, 9, 7),
                new DateTime( year, 10, 12),
                new DateTime( year, 11, 2),
                new DateTime( year, 11, 15),
                new DateTime( year, 12, 25),
                c.TercaCarnaval,
                c.SextaPaixao,
                c.DiaPascoa,
                c.CorpusChristi
            };

            return holidays.Contains(date.Date);
        }

        /// <summary>
        /// Pega o primiro dia do mês
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime FirstDayOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        /// <summary>
        /// Pega o último dia do mês
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime LastDayOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        public static DateTime DayStart(this DateTime date)
        {
            return date.Date;
        }

        public static DateTime DayEnd(this DateTime date)
        {
            // The end is 23:59:59 with zero milliseconds, so a time in the last second, such as
            // 23:59:59.5, is later than DayEnd.
            return date.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
        }
        #endregion

        #region TimeSpan

        /// <summary>
        /// Converte o TimeSpan para minutos para ser usado o acesso remoto corretamente e em fuso horário específicos, por exemplo Brasil e Portugal
        /// </summary>
        /// <param name="input"></param>
        /// <param name="minutes"></param>
        /// <returns></returns>
        public static TimeSpan RoundToNearestMinutes(this TimeSpan input, int minutes)
        {
            // Adding half the step and then cutting down to a multiple of the step rounds to the
            // nearest multiple. With minutes = 5, 7 min becomes 9, then 9 - 4 = 5, and 8 min
            // becomes 10. minutes / 2 is integer division, so an odd step rounds down at the half
            // point. A step of 0 divides by zero.
            var tiks = input + new TimeSpan(0, minutes / 2, 0);
            var totalMin = (int)tiks.TotalMinutes;
            // Seconds are dropped by the cast to int before the modulo.
            return new TimeSpan(0, totalMin - totalMin % minutes, 0);
        }
        #endregion

        #region Collections
        /// <summary>
        /// Ordenar coleção randomicamente
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<T> OrderByRandom<T>(this IEnumerable<T> source)
        {
            // A new Random on each call is seeded from the clock, so calls very close together can
            // produce the same order. OrderBy runs again on each enumeration, giving a new order
            // every time.
            var rnd = new Random();
            return source.OrderBy((item) => rnd.Next());
        }

        /// <summary>
        /// Ordena os seleciona randomicamente 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static IEnumerable<T> TakeRandom<T>(this IEnumerable<T> source, int n)
        {
            var items = source
                .OrderByRandom();  // shuffle

            return items.Take(n);
        }

        /// <summary>
        /// Retorna um número randômico
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public static int RandomRange(int from = 0, int to = 100)
        {
            // The upper bound is exclusive, so the defaults give 0 to 99.
            return new Random().Next(from, to);
        }

        /// <summary>
        /// Retorna um número randômico
        /// </summary>
        /// <param name="to"></param>
        /// <returns></returns>
        public static double RandomRange(int to = 100)
        {
            return new Random().NextDouble() * to;
        }

        /// <summary>
        ///   Join a string IEnumerable together using a separator.
        /// </summary>
        public static string JoinString(this IEnumerable<string> source, string separator)
        {
            return string.Join(separator, source);
        }

        public static void ForEach<T>(
            this IEnumerable<T> enumeration, Action<T> action)
        {
            foreach (T item in enumeration)
            {
                action(item);
            }
        }

        public static bool AllEqual<T>(
            this IEnumerable<T?> values)
            where T : struct
        {
            // An empty sequence counts as all equal. The source is enumerated more than once, so a
            // lazy or one-shot sequence may be read again.
            if (!values.Any())
            {
                return true;
            }

            var first = values.First();
            return values.Skip(1).All(v => first.Equals(v));
        }

        public static bool AllEqual<T>(
            this IEnumerable<T> values)
            where T : struct
        {
            if (!values.Any())
            {
                return true;
            }

            var first = values.First();
            return values.Skip(1).All(v => first.Equals(v));
        }
        #endregion

        #region Number

        /// <summary>
        /// Retorna os números de uma string, por exemplo 02/123/123/12-4. Retorna somente 021231231214
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RetornaNumerosApenas(this string str)
            => String.IsNullOrEmpty(str) ? "" : String.Join(null, Regex.Split(str, "[^\\d]"));

        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// Verifica se está entre dois valores. Ex. int x = 12; x.IsBetween(1, 30) = true
        /// </summary>
        /// <param name="value"></param>
        /// <param name="low"></param>
        /// <param name="high"></param>
        /// <returns></returns>
        public static bool IsBetween<T>(this T value, T low, T high)
where T : IComparable<T>
        {
            // Both bounds are inclusive, and low must not be greater than high or nothing matches.
            return (value.CompareTo(low) >= 0 && value.CompareTo(high) <= 0);
        }

        public static bool IsNull(this object source)
        {
            // DBNull.Value counts as null so that values read from ADO.NET rows can be tested the
            // same way as missing ones.
            return source == null || source == null || source == DBNull.Value;
        }
        #endregion

        /// <summary>
        ///Verifica se o CPF é válido
        /// </summary>
        /// <param name="cpf"></param>
        /// <returns></returns>
        public static bool VerificaCPF(string cpf)
        {
            int soma = 0;
            int resto;
            int primeiroDigito;
            int segundoDigito;
            string digitoVerificador;
            string digitoAVerificar;
            cpf = cpf.Replace(".", "").Replace("-", "");
            int[] multiplicador1 = new int[9] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new int[10] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] digito = new int[11];

            if (cpf.Length != 11)
                return false;

            switch (cpf)
            {
                case "11111111111":
                    return false;
                case "00000000000":
                    return false;
                case "22222222222":
                    return false;
                case "33333333333":
                    return false;
                case "44444444444":
                    return false;
                case "55555555555":
                    return false;
                case "66666666666":
                    return false;
                case "77777777777":
                    return false;
                case "88888888888":
                    return false;
                case "99999999999":
                    return false;
                default:
                    break;
            }

            try
            {
                digito[0] = Convert.ToInt32(cpf.Substring(0, 1));
                digito[1] = Convert.ToInt32(cpf.Substring(1, 1));
                digito[2] = Convert.ToInt32(cpf.Substring(2, 1));
                digito[3] = Convert.ToInt32(cpf.Substring(3, 1));
                digito[4] = Convert.ToInt32(cpf.Substring(4, 1));
                digito[5] = Convert.ToInt32(cpf.Substring(5, 1));
                digito[6] = Convert.ToInt32(cpf.Substring(6, 1));
                digito[7] = Convert.ToInt32(cpf.Substring(7, 1));
                digito[8] = Convert.ToInt32(cpf.Substring(8, 1));
                digito[9] = Convert.ToInt32(cpf.Substring(9, 1));
                digito[10] = Convert.ToInt32(cpf.Substring(10, 1));
            }
            catch
            {
                return false;
            }

            for (int i = 0; i <= multiplicador1.GetUpperBound(0); i++)
            {
                soma += multiplicador1[i] * Convert.ToInt32(digito[i]);
            }

            resto = soma % 11;
            if (resto == 1 || resto == 0)
            {
                primeiroDigito = 0;
            }
            else
            {
                primeiroDigito = 11 - resto;
            }
            soma = 0;

            for (int i = 0; i <= multiplicador2.GetUpperBound(0); i++)
            {
                soma += multiplicador2[i] * Convert.ToInt32(digito[i]);
            }

            resto = soma % 11;
            if (resto == 1 || resto == 0)
            {
                segundoDigito = 0;
            }
            else
            {
                segundoDigito = 11 - resto;
            }
            digitoVerificador = primeiroDigito.ToString() + segundoDigito.ToString();
            digitoAVerificar = digito[9].ToString() + digito[10].ToString();
            if (digitoVerificador == digitoAVerificar)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Verifica se o CNPJ está no padrão
        /// </summary>
        /// <param name="cnpj"></param>
        /// <returns></returns>
        public static bool VerificaCNPJ(string cnpj)
        {
            // Any exception, including a non-digit character or a null input, makes the result
            // false.
            try
            {
                // A blank input mask of fourteen underscores is removed here so that it fails the
                // length test rather than the digit parsing.
                cnpj = cnpj.Replace(".", "").Replace("/", "").Replace("-", "").Replace("______________", "");
                if (cnpj.Length != 14)
                    return false;

                string tempCnpj;
                string digito;
                int soma;
                int somaSegundoDigito;
                int i;

                // Numbers made of one repeated digit can pass the modulo-11 arithmetic, so they
                // are rejected explicitly.
                switch (cnpj)
                {
                    case "11111111111111":
                        return false;
                    case "00000000000000":
                        return false;
                    case "22222222222222":
                        return false;
                    case "33333333333333":
                        return false;
                    case "44444444444444":
                        return false;
                    case "55555555555555":
                        return false;
                    case "66666666666666":
                        return false;
                    case "77777777777777":
                        return false;
                    case "88888888888888":
                        return false;
                    case "99999999999999":
                        return false;
                    default:
                        break;
                }

                // The last two characters are the check digits to compare against, and only the
                // first twelve feed the sums.
                digito = cnpj.Substring(12, 2);
                cnpj = cnpj.Substring(0, 12);
                soma = 0;
                somaSegundoDigito = 0;

                int peso = 2;
                // Weights run 2,3,...,9 and then wrap back to 2, walking from the rightmost of the
                // twelve digits to the left. temp keeps the current weight while peso has already
                // moved on to the weight for the second sum.
                for (i = 11; i >= 0; i--) //for soma
                {
                    int digit = Convert.ToInt16(cnpj.Substring(i, 1));
                    int temp = peso;
                    peso = (peso < 9) ? peso + 1 : 2;
                    soma += digit * temp;
                    somaSegundoDigito += digit * peso;
                } // end for soma
                soma = soma % 11;

                // A remainder of 0 or 1 gives check digit 0; otherwise the digit is 11 minus the
                // remainder. For example, remainder 3 gives 8.
                int j = (soma < 2) ? 0 : 11 - soma;
                // The second check digit needs weights 3..9,2 over the first twelve digits, which
                // the loop collected one step ahead in somaSegundoDigito, plus weight 2 on the
                // first check digit j. For example, j = 7 adds 14 before the modulo.
                somaSegundoDigito = (somaSegundoDigito + 2 * j) % 11;
                int m = (somaSegundoDigito < 2) ? 0 : 11 - somaSegundoDigito;
                tempCnpj = j.ToString() + m.ToString();
                return digito.Equals(tempCnpj);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Remove acentuação
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemoverAcentuacao(this string text)
        {
            if (text == null)
                return "";

            // Besides accent marks, characters in the OtherPunctuation category such as "." ","
            // "/" "!" are removed too. Hyphens and parentheses belong to other categories and
            // stay.
            return new string(text.Normalize(NormalizationForm.FormD)
                                        .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark && 
                                                     CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.OtherPunctuation)
                                        .ToArray());
        }

        /// <summary>
        /// Verifica o valor se houver tamanho informado e/ou o tem algum valor
        /// </summary>
        /// <param name="valor"></param>
        /// <param name="quantidadeMinima"></param>
        /// <returns></returns>
        public static bool EhValido(this string valor, int? quantidadeMinima = null)
        {
            var resultado = false;

            // Without quantidadeMinima any non-empty string is valid. Length is measured after
            // trimming.
            if (!string.IsNullOrEmpty(valor) && (quantidadeMinima == null || valor.Trim().Length >= quantidadeMinima))
            {
                resultado = true;
            }

            return resultado;
        }

        /// <summary>
        /// Exemplo 12.3456.7890.1234-56 retorna 12345678901234-56
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        public static string SelecionarDigitosNumericos(this string valor)
        {
            if (valor == null)
                return null;

            var resultado = new StringBuilder();
            var caracteresSeparadores = new[] { " ", "-", "_", ".", ",", "\\", "/", "'" };
            var sequenciaNumerica = new Regex(@"\d+");
            // Only the first run of digits in each separated piece is kept. For example, "12a34"
            // keeps "12", while "12-34" keeps "1234".
            var numeros = valor.Split(caracteresSeparadores, StringSplitOptions.RemoveEmptyEntries);

            foreach (var numero in numeros)
            {
                var conjuntoNumero = sequenciaNumerica.Match(numero);
                if (conjuntoNumero.Success)
                {
                    resultado.Append(conjuntoNumero.Value);
                }
            }

            return resultado.ToString();
        }

        #region Conversão de Tipos

        /// <summary>
        /// Converte um objeto para um valor inteiro 64 bits e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Int64? ToInt64OrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 64 bits 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Int64 ToInt64(this Object value)
        {
            try
            {
                return !value.IsNull() ? Convert.ToInt64(value) : (Int64)0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 16 bits e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Int16? ToInt16OrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToInt16(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 16 bits e retorna 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Int16 ToInt16(this Object value)
        {
            try
            {
                return !value.IsNull() ? Convert.ToInt16(value) : (Int16)0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 32 bits e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Int32? ToInt32OrNull(this Object value)
        {
            if (value.IsNull()) return null;
            // An empty string returns null without trying Convert. The Int16, Int64, UInt32 and
            // UInt64 variants do not check this, but they also return null because the conversion
            // fails.
            if ((value as String) != null && (value as String) == String.Empty) return null;
            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 32 bits e retorna 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Int32 ToInt32(this Object value)
        {
            try
            {
                return !value.IsNull() ? Convert.ToInt32(value) : 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 16 bits sem sinal e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static UInt16? ToUInt16OrNull(this Object value)
        {
            if (value.IsNull()) return null;
            if ((value as String) != null && (value as String) == String.Empty) return null;
            try
            {
                return Convert.ToUInt16(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 16 bits sem sinal e retorna 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static UInt16 ToUInt16(this Object value)
        {
            try
            {
                return !value.IsNull() ? Convert.ToUInt16(value) : (UInt16)0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 32 bits sem sinal e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static UInt32? ToUInt32OrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToUInt32(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 32 bits sem sinal e retorna 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static UInt32 ToUInt32(this Object value)
        {
            try
            {
                return (UInt32)(!value.IsNull() ? Convert.ToUInt32(value) : 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 64 bits sem sinal e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static UInt64? ToUInt64OrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToUInt64(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor inteiro 64 bits sem sinal e retorna 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static UInt64 ToUInt64(this Object value)
        {
            try
            {
                return (UInt64)(!value.IsNull() ? Convert.ToUInt64(value) : 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor numérico e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Decimal? ToDecimalOrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToDecimal(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor numérico e 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Decimal ToDecimal(this Object value)
        {
            try
            {
                return !value.IsNull() ? Convert.ToDecimal(value) : (Decimal)0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static Decimal ToDecimal(this Decimal? value)
        {
            return value.GetValueOrDefault();
        }

        /// <summary>
        /// Converte um objeto para um valor numérico truncando decimais e retorna zero caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <param name="_tam">Tamanho dos numeros decimais</param>
        /// <returns></returns>
        public static decimal? ToDecimalRound(this Object value, int _tam)
        {
            if (value.IsNull()) return 0;
            try
            {
                return decimal.Round(Convert.ToDecimal(value), _tam);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor numérico decimal preservando o formato Inglês exemplo 0.555
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        public static Decimal? ToDecimalOrNullFromEnUs(this Object value)
        {
            if (value.IsNull()) return null;

            Decimal? result = null;
            // The en-US format reads "." as the decimal separator whatever the thread culture is.
            // The conversions without a culture use the current culture.
            var culture = new System.Globalization.CultureInfo("en-US");

            try
            {
                result = Convert.ToDecimal(value, culture.NumberFormat);
            }
            catch
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Converte um objeto para um valor de ponto flutuante com precisão dupla (64 bits) e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Double? ToDoubleOrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToDouble(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor de ponto flutuante com precisão dupla (64 bits) e retorna 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Double ToDouble(this Object value)
        {
            try
            {
                return (Double)(!value.IsNull() ? Convert.ToDouble(value) : 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto em um valor de caractere Unicode e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Char? ToCharOrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToChar(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto em um valor de caractere Unicode e retorna \0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Char ToChar(this Object value)
        {
            try
            {
                // Null is turned into '\0' by Convert itself, but DBNull and a string that is not
                // exactly one character throw and give '\0' here.
                return Convert.ToChar(value);
            }
            catch (Exception)
            {
                return '\0';
            }
        }

        /// <summary>
        /// Converte um objeto em um tipo TimeSpan
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static TimeSpan ToTimeSpan(this Object value)
        {
            if (value.IsNull()) return new TimeSpan();
            try
            {
                return TimeSpan.Parse(value.ToString());
            }
            catch (Exception)
            {
                return new TimeSpan();
            }
        }

        /// <summary>
        /// Converte um objeto para data hora e retorna o valor convertido caso não esteja nulo e não estiver no formato 01/01/0001 00:00:00
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        public static DateTime ToDateTime(this Object value)
        {
            try
            {
                return value.IsNull() ? new DateTime() : Convert.ToDateTime(value);
            }
            catch (Exception)
            {
                return new DateTime();
            }
        }

        /// <summary>
        /// Converte um objeto para data hora e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static DateTime? ToDateTimeOrNull(this Object value)
        {
            try
            {
                // Besides null, DBNull and failed conversion, DateTime.MinValue also maps to null.
                // The comparison value is parsed with the current culture.
                return (value == null || value == DBNull.Value || Convert.ToDateTime(value) == Convert.ToDateTime("01/01/0001 00:00:00"))
                    ? null
                    : (DateTime?)Convert.ToDateTime(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para caractere e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static String ToStringOrNull(this Object value)
        {
            try
            {
                // Whitespace-only text becomes null, but any other text is returned untrimmed.
                return value.IsNull() || value.ToString().Trim() == "" ? null : value.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para caractere e retorna string vazia caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static String ToStringOrEmptyString(this Object value)
        {
            try
            {
                // The catch returns null, not an empty string.
                return value.IsNull() || value.ToString().Trim() == "" ? string.Empty : value.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor de inteiro de 8 bits sem sinal  e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Byte? ToByteOrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                // Here a failed conversion returns 0 instead of null; only a null or DBNull value
                // gives null. ToSByteOrNull behaves the same way.
                return (Byte)0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor de inteiro de 8 bits sem sinal  e retorna 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Byte ToByte(this Object value)
        {
            if (value.IsNull()) return 0;
            try
            {
                return Convert.ToByte(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor de inteiro de 8 bits com sinal e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static sbyte? ToSByteOrNull(this Object value)
        {
            if (value.IsNull()) return null;
            try
            {
                return Convert.ToSByte(value);
            }
            catch
            {
                return (sbyte)0;
            }
        }

        /// <summary>
        /// Converte um objeto para um valor de inteiro de 8 bits com sinal e retorna 0 caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static SByte ToSByte(this Object value)
        {
            if (value.IsNull()) return 0;
            try
            {
                return Convert.ToSByte(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converte um objeto em um valor booleano considerando o dígito 0 como false e qualquer coisa diferente como verdadeiro e retorna nulo caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Boolean? ToBooleanOrNull(this Object value)
        {
            if (value.IsNull()) return null;
            // ToInt32 returns 0 on failure, so non-numeric text such as "true" becomes false. Any
            // non-zero number becomes true.
            return ToInt32(value) == 0 ? false : true;
        }

        /// <summary>
        /// Converte um objeto em um valor booleano considerando o dígito 0 como false e qualquer coisa diferente como verdadeiro e retorna false caso esteja nulo ou falha na convresão
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        /// <returns></returns>
        public static Boolean ToBoolean(this Object value)
        {
            if (value.IsNull()) return false;
            try
            {
                // Convert.ToBoolean accepts "True" and "False" in any case, and numbers with
                // non-zero meaning true. Text such as "1" or "S" fails and gives false.
                return Convert.ToBoolean(value);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Boolean ToBooleanSN(this Object value)
        {
            bool result = false;
            if (value.IsNull()) return result;
            try
            {
                // Only the exact upper-case string "S" is true, so "s", " S" and a char 'S' are
                // false.
                if ((value as String) == "S") result = true;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Converte um objeto string em um enumerador
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        public static T ToEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Converte um objeto string em um enumerador ou valor padrão caso não exista
        /// </summary>
        /// <param name="value">Valor do objeto a converter</param>
        public static T ToEnumOrDefault<T>(this string value)
        {
            // T must be a nullable enum such as MyEnum?; for a plain enum, type is null and
            // IsDefined throws. The name match is case-sensitive, unlike ToEnum, and an unknown
            // name gives null.
            var type = Nullable.GetUnderlyingType(typeof(T));

            if (Enum.IsDefined(type, value))
            {
                return (T)Enum.Parse(type, value.ToString());
            }

            return default(T);
        }
        #endregion

        public static string GetQueryString(this object obj)
        {
            var properties = from p in obj.GetType().GetProperties()
                             where p.GetValue(obj, null) != null
                             select p.Name + "=" + (typeof(DateTime).IsAssignableFrom(p.PropertyType) || typeof(DateTime?).IsAssignableFrom(p.PropertyType) ? DateTime.Parse(p.GetValue(obj, null).ToString()).ToString("dd/MM/yyyy") :
                                                   typeof(Decimal).IsAssignableFrom(p.PropertyType) ? decimal.Parse(p.GetValue(obj, null).ToString()).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) :
                                                   p.GetValue(obj, null).ToString());
            return string.Join("&", properties.ToArray());
        }
        #region Para Url

        /// <summary>
        /// Url amigável
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToUrlAmigavel(this string value)
        {
            var retorno = "";

            if (String.IsNullOrEmpty(value))
            {
                return retorno;
            }

            // Encoding to the Cyrillic code page and reading the bytes back as ASCII is what turns
            // accented Latin letters into plain ones before the regex. Characters with no
            // equivalent become "?", which the regex then removes.
            retorno = Encoding.ASCII.GetString(Encoding.GetEncoding("Cyrillic").GetBytes(value.Trim())).Replace(" ", "-").ToLower();

            // Only lower-case letters, digits, "-" and "/" survive, because the string was
            // lower-cased above.
            return Regex.Replace(retorno, @"[^a-zA-Z0-9-/]+", "", RegexOptions.Compiled);
        }
        #endregion


        #region VerificacaoHorarioComercial
        /// <summary>
        /// Rules are checked top to bottom and the first match wins, so each later rule only sees
        /// moments the earlier ones let through. The result depends on DateTime.Now, the machine's
        /// local clock.
        /// </summary>
        public static AcessoRemotoDisponibilidade GetAcessoRemotoDisponivel()
        {
            var dia = DateTime.Now;

            if (dia.Date == new DateTime(2021, 2, 16))
                return AcessoRemotoDisponibilidade.Normal;

            // On the 24th and 31st of December this block decides alone: Normal from 9:00 to
            // 12:59, Plantao from 13:00 to 14:59, otherwise Indisponivel. The holiday and weekday
            // rules below never run on those days.
            if (dia.Date == new DateTime(dia.Year, 12, 31) ||
                dia.Date == new DateTime(dia.Year, 12, 24))
            {
                if (dia.Hour >= 9 && dia.Hour < 13)
                    return AcessoRemotoDisponibilidade.Normal;

                if (dia.Hour >= 13 && dia.Hour < 15)
                    return AcessoRemotoDisponibilidade.Plantao;

                return AcessoRemotoDisponibilidade.Indisponivel;
            }


            // New Year's Day and Christmas are closed all day. This test comes before the holiday
            // rule, which would otherwise give them Plantao.
            if (//Feriado do Brasil
                dia.Date == new DateTime(dia.Year, 1, 1) ||
                dia.Date == new DateTime(dia.Year, 12, 25))
                return AcessoRemotoDisponibilidade.Indisponivel;

            if (dia.DayOfWeek == DayOfWeek.Sunday)
                return AcessoRemotoDisponibilidade.Indisponivel;

            // Saturday gives Plantao from 10:00 up to but not including 20:45.
            if (dia.DayOfWeek == DayOfWeek.Saturday && dia.Hour >= 10 &&
                (dia.TimeOfDay < new TimeSpan(20, 45, 0)))
                return AcessoRemotoDisponibilidade.Plantao;

            // Sundays have already returned, so this covers holidays on other days. Plantao runs
            // from 10:00 to 20:59, and IsHoliday rebuilds the holiday list on every call.
            if (dia.IsHoliday() && dia.Hour >= 10 && dia.Hour < 21)
                return AcessoRemotoDisponibilidade.Plantao;

            // Normal runs from 9:00 up to but not including 18:00 for any moment that reached this
            // point.
            if (dia.Hour >= 9 &&
                dia.TimeOfDay < new TimeSpan(18, 0, 0))
                return AcessoRemotoDisponibilidade.Normal;

            // The weekday evening from 18:00 to 20:59 is Plantao. A weekday after 21:00 or before
            // 9:00 falls through to Indisponivel.
            if (!dia.IsWeekend() && 
                dia.Hour >= 9 &&
                dia.TimeOfDay < new TimeSpan(21, 0, 0))
                return AcessoRemotoDisponibilidade.Plantao;

            return AcessoRemotoDisponibilidade.Indisponivel;
        }
        
        #endregion

        public static string RemoveHtml(this string input)
        {
            // The lazy ".+?" ends each tag at its first ">", and each tag becomes a space, so
            // neighbouring words stay apart. A ">" inside an attribute value ends the match early.
            Regex reg = new Regex("</?.+?>");

            return reg.Replace(input, " ");
        }

        /// <summary>
        /// Converter os dados de um datatable para string
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="showColumnTitle"></param>
        /// <returns></returns>
        public static string ConvertDataTableToString(this DataTable dataTable, bool showColumnTitle = false)
        {
            StringBuilder sb = new StringBuilder();

            // Calculate maximum width for each column
            int[] columnWidths = new int[dataTable.Columns.Count];
            // The first pass finds the widest value in each column so every cell can be padded to
            // the same width on the second pass.
            foreach (DataRow row in dataTable.Rows)
            {
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    int length = row[i].ToString().Length;

                    if (columnWidths[i] < length)
                        columnWidths[i] = length;
                }
            }

            // Update column width based on the column name length
            if (showColumnTitle)
            {
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    int length = dataTable.Columns[i].ColumnName.Length;

                    if (columnWidths[i] < length)
                        columnWidths[i] = length;
                }

                // Create header 
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    string text = dataTable.Columns[i].ColumnName;
                    // The two extra columns give each cell at least one space on each side.
                    sb.Append("|" + PadCenter(text, columnWidths[i] + 2));
                }
                // The separator length is taken from sb.Length at this point, which is the header
                // line only, so it matches the header width. Rows end with Environment.NewLine
                // while the header uses "\n".
                sb.Append("|\n" + new string('=', sb.Length) + "\n");
            }

            // loop through the DataTable
            foreach (DataRow row in dataTable.Rows)
            {
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    string item = row[i].ToString();
                    sb.Append("|" + PadCenter(item, columnWidths[i] + 2));
                }
                sb.Append("|" + Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Formatar string para o centro
        /// </summary>
        /// <param name="text"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        private static string PadCenter(string text, int maxLength)
        {
            // Extra padding goes on the right. For example, diff = 5 puts 2 spaces left and 3
            // right. A text longer than maxLength gives a negative diff, and new String throws.
            int diff = maxLength - text.Length;
            return new String(' ', diff / 2) + text + new String(' ', (int)((double)diff / 2 + .5));
        }

        /// <summary>
        /// Retorna o GetDisplayName
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetDisplayName(object obj, string propertyName)
        {
            // Pega a propriedade da classe
            PropertyInfo propertyInfo = obj.GetType().GetProperty(propertyName);

            // Faz as verificações para retornar o nome da propriedade
            object[] attribs = propertyInfo.DeclaringType.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.MetadataTypeAttribute), true);
            if (attribs.Length == 0)
            {
                // Without a MetadataType class on the declaring type, the Display attribute is
                // read from the property itself. A property without one, or with a Display
                // attribute that has no Name, returns the raw name or null respectively.
                attribs = propertyInfo.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), true);
                if (attribs.Length == 0)
                {
                    return propertyName;
                }
                else
                {
                    return (attribs[0] as System.ComponentModel.DataAnnotations.DisplayAttribute).Name;
                }
            }

            // With a MetadataType, the display name is looked up on a field of the metadata class
            // with the same name; a property declared there instead of a field is not found.
            FieldInfo field = (attribs[0] as System.ComponentModel.DataAnnotations.MetadataTypeAttribute).MetadataClassType.GetField(propertyInfo.Name);
            if (field == null)
            {
                return propertyName;
            }

            attribs = field.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), true);
            if (attribs.Length == 0)
            {
                return propertyName;
            }
            else
            {
                return (attribs[0] as System.ComponentModel.DataAnnotations.DisplayAttribute).Name;
            }
        }

        /// <summary>
        /// Retorna a descrição do enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription(this System.Enum value)
        {
            // Flag combinations and values with no named member have no matching member, so null
            // is returned.
            var member = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            if (member == null)
                return null;

            var attribute = member.GetCustomAttribute<System.ComponentModel.DescriptionAttribute>();
            return attribute == null ? null : attribute.Description;
        }

        public static void AppendLogInFile(string caminhoCompletoArquivo, string texto, int? maxLines = null)
        {
            var dataHora = DateTime.Now;
            var textoLog = dataHora.ToString("dd/MM/yyyy HH:mm:ss:fff") + ": " + texto;

            try
            {
                if (File.Exists(caminhoCompletoArquivo))
                {
                    // When maxLines is set and reached, the whole file is read and rewritten
                    // without its first line before the append, so the file stays near maxLines.
                    // Only one line is dropped per call, so a file already far over the limit
                    // shrinks slowly.
                    string[] lastLines = File.ReadAllLines(caminhoCompletoArquivo);

                    if (maxLines != null && lastLines != null && lastLines.Length >= maxLines)
                        File.WriteAllLines(caminhoCompletoArquivo, lastLines.Skip(1).ToArray());
                }

                File.AppendAllLines(caminhoCompletoArquivo, new[] { textoLog });
            }
            catch { }
        }

        public static IDictionary<string, string> PrincipaisCidadeMeldaNia()
        {
            IDictionary<string, string> ret = new Dictionary<string, string>()
            {
                {"Aracaju","SE"},
                {"Belém","PA"},
                {"Belo Horizonte","MG"},
                {"Brasília","DF"},
                {"Campinas","SP"},
                {"Campo Grande","MS"},
                {"Cuiabá","MT"},
                {"Curitiba","PR"},
                {"Duque de Caxias","RJ"},
                {"Florianópolis","SC"},
                {"Fortaleza","CE"},
                {"Goiânia","GO"},
                {"Guarulhos","SP"},
                {"Jaboatão dos Guararapes","PE"},
                {"João Pessoa","PB"},
                {"Joinville","SC"},
                {"Jundiaí","SP"},
                {"Londrina","PR"},
                {"Maceió","AL"},
                {"Manaus","AM"},
                {"Natal","RN"},
                {"Nova Iguaçu","RJ"},
                {"Piracicaba","SP"},
                {"Porto Alegre","RS"},
                {"Recife","PE"},
                {"Ribeirão Preto","SP"},
                {"Rio de Janeiro","RJ"},
                {"Salvador","BA"},
                {"Santo André","SP"},
                {"Santos","SP"},
                {"São Bernardo do Campo","SP"},
                {"São Gonçalo","RJ"},
                {"São José do Rio Preto","SP"},
                {"São José dos Campos","SP"},
                {"São Luís","MA"},
                {"São Paulo","SP"},
                {"Serra","ES"},
                {"Sorocaba","SP"},
                {"Teresina","PL"},
                {"Uberlândia","MG"},
            };

            return ret;
        }

        #region Configuração mobile

        /// <summary>
        /// Arquivo de conexão do mobile; quem usa DefinirConfigs o define na partida (FbConfigMobile.Path).
        /// </summary>
        public static string CaminhoConfigMobile { get; set; }

        public static string LogoMobile { get; private set; }

        /// <summary>
        /// Grava o arquivo de conexão do mobile (chaves do FbConfigMobile) e guarda o logo.
        /// </summary>
        public static void DefinirConfigs(ConfigOptions options, string logo)
        {
            File.WriteAllText(CaminhoConfigMobile, string.Format("{{\"server\":\"{0}\",\"database\":\"{1}\",\"instance\":\"{2}\",\"usepool\":{3}}}",
                System.Web.HttpUtility.JavaScriptStringEncode(options.Server), System.Web.HttpUtility.JavaScriptStringEncode(options.Database),
                System.Web.HttpUtility.JavaScriptStringEncode(options.Instance), options.UsePool ? "true" : "false"));
            LogoMobile = logo;
        }

        public static void LimparConfigs()
        {
            LogoMobile = null;
        }

        #endregion
    }
}
