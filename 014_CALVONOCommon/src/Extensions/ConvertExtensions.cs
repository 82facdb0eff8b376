using System;
using System.Globalization;

namespace CALVONO.Common.Extensions
{
    /// <summary>
    /// Métodos de extensão que tratam conversão de variáveis: de STRING para DECIMAL(NULL), de STRING para DATETIME(NULL), de STING para TIPO GENÉRICO de destino.
    /// </summary>
    public static class ConvertExtensions
    {
        /// <summary>
        /// Extensão que converte uma string para DECIMAL nullable. Utilizado para receber dados de querystring/objetos e converter com sua formatação correta.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="ci"></param>
        /// <param name="decimalSeparator"></param>
        /// <param name="decimalPlaces"></param>
        /// <param name="insertDecimalSeparatorIfNotExists"></param>
        /// <returns></returns>
        public static Decimal? ToDecimalOrNullFrom(this String self, CultureInfo ci, String decimalSeparator = ".", Int32 decimalPlaces = 2, Boolean insertDecimalSeparatorIfNotExists = true)
        {
            Decimal? valor = null;

            if (Helper.IsNull(self))
            {
                return valor;
            }

            var texto = self;

            Int32 posicaoSeparador = -1;

            int breakConversion = 0;

            try
            {
                // With no separator and insertDecimalSeparatorIfNotExists set, the last decimalPlaces
                // digits become the fraction. With 2 places, "12345" becomes "123.45", and "5" is
                // padded with zeros to ".05".
                if (insertDecimalSeparatorIfNotExists && !texto.Contains(decimalSeparator))
                {
                    posicaoSeparador = (texto.Length - decimalPlaces);
                    if (posicaoSeparador < 0)
                    {
                        posicaoSeparador = 0;
                        if (texto.Length > 0)
                            texto = texto.PadLeft(decimalPlaces, '0');
                    }
                    texto = texto.Insert(posicaoSeparador, decimalSeparator);
                }
                posicaoSeparador = texto.IndexOf(decimalSeparator);

                // Extra fraction digits are cut off, not rounded. With 2 places, "1.2399" has its
                // separator at 1, the cut is at 4, and the result is "1.23". A whole number left
                // without a separator is not cut.
                breakConversion = (posicaoSeparador + decimalPlaces + 1);

                if (posicaoSeparador >= 0 && texto.Length > breakConversion)
                {
                    texto = texto.Substring(0, breakConversion);
                }

                // Parsed with ci's number format, so decimalSeparator has to be that culture's
                // decimal separator. Any exception is swallowed and turns into null.
                valor = Convert.ToDecimal(texto, ci.NumberFormat);
            }
            catch
            {
                valor = null;
            }
            return valor;
        }

        /// <summary>
        /// Extensão que converte uma string para DECIMAL nullable com a formatação de separador decimal (.) e casas decimais a esquerda, (pad left).
        /// </summary>
        /// <param name="self"></param>
        /// <param name="decimalPlaces"></param>
        /// <param name="insertDecimalSeparatorIfNotExists"></param>
        /// <returns></returns>
        public static Decimal? ToDecimalOrNullFromEnUs(this String self, int decimalPlaces = 2, Boolean insertDecimalSeparatorIfNotExists = true)
        {
            // In en-US, "." is the decimal separator, which matches the separator passed on below.
            var ci = new CultureInfo("en-US");

            return self.ToDecimalOrNullFrom(ci, ".", decimalPlaces, insertDecimalSeparatorIfNotExists);
        }

        /// <summary>
        /// Converte uma String no formato yyyyMMddHHmmss para DataHora. SE NULL, envia nulo.
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static DateTime? ToDateTimeFromYMDHMS(this String self)
        {
            DateTime? response = null;
            String dataHoraTexto;
            var sb = new System.Text.StringBuilder();

            // Strings shorter than 14 characters return null here. Null passes this check, because
            // null < 14 is false, then throws at Substring, and the catch returns null.
            if (self?.Length < 14)
                return response;
            try
            {
                // Rebuilds yyyyMMddHHmmss as "yyyy-MM-dd HH:mm:ss" before parsing. Characters
                // after the 14th are ignored.
                dataHoraTexto = self.Substring(0, 4) + "-";
                sb.Append(dataHoraTexto);

                dataHoraTexto = self.Substring(4, 2) + "-";
                sb.Append(dataHoraTexto);

                dataHoraTexto = self.Substring(6, 2) + " ";
                sb.Append(dataHoraTexto);

                dataHoraTexto = self.Substring(8, 2) + ":";
                sb.Append(dataHoraTexto);

                dataHoraTexto = self.Substring(10, 2) + ":";
                sb.Append(dataHoraTexto);

                dataHoraTexto = self.Substring(12, 2);
                sb.Append(dataHoraTexto);

                dataHoraTexto = sb.ToString();

                response = dataHoraTexto.ToDateTimeOrNull();
            }
            catch (Exception)
            {
                response = null;
            }
            return response;
        }

        /// <summary>
        /// Invoca a conversão de valor (ChangeType) de string para o tipo especificado em T.
        /// </summary>
        /// <typeparam name="T">Tipo a ser convertido (convert to)</typeparam>
        /// <param name="self"></param>
        /// <returns></returns>
        public static T ChangeType<T>(this String self)
        {
            T valor = default(T);

            // Null returns default(T): null for reference types and 0 for numbers.
            // Convert.ChangeType uses the current culture, throws on text it cannot convert, and
            // throws InvalidCastException for a nullable T such as int?.
            if (self == null)
            {
                return valor;
            }
            valor = (T)Convert.ChangeType(self, typeof(T));

            return valor;
        }
    }
}
