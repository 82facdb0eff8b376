using System;
using System.Text;
using System.Globalization;

namespace CALVONO.Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Shared lazily created instance; its creation in FromBrasiliaTimeTo has no lock, so
        /// concurrent first calls may build more than one.
        /// </summary>
        static FusoHorarioHelper fusoHelper;

        /// <summary>
        /// Retorna a data conforme o Fuso Horário Local do PC.
        /// </summary>
        public static DateTime ToLocalTimeIf(this DateTime date, bool condition)
        {
            if (!condition) return date;

            // ToLocalTime treats an Unspecified kind as UTC, so only UTC or Unspecified values are
            // shifted.
            return date.ToLocalTime();
        }

        /// <summary>
        /// Gera um resultado no formato 14 digitos numéricos. (YYYYMMDDHHMMSS).
        /// </summary>
        /// <param name="valor">Data.</param>
        public static string SomenteNumeros(this DateTime valor)
        {
            return valor.ToString("yyyyMMddHHmmss"); // Formato compacto
        }

        /// <summary>
        /// Gera um resultado no formato da cultura pt-BR.
        /// </summary>
        /// <param name="self">Data.</param>
        public static string ToStringBR(this DateTime self)
        {
            return self.ToString(new CultureInfo("pt-BR"));
        }

        /// <summary>
        /// Converter o DateTime para String(Universal)
        /// </summary>
        /// <param name="valor">Data</param>
        /// <param name="includeFaction">include frações de segundo: Default: False</param>
        public static string ToStringUniversal(this DateTime valor, bool includeFaction=false)
        {
            string mask = "yyyy-MM-ddTHH:mm:ss";

            if (includeFaction)
            {
                // Four fractional digits, i.e. tenths of a millisecond.
                mask += ".ffff"; //4 caracteres
            }

            return valor.ToString(mask);
        }

        /// <summary>
        /// Converter a String para DateTime(Universal)
        /// </summary>
        public static DateTime FromStringUniversal(this string valor)
        {
            DateTime date;
            if (!DateTime.TryParse(valor, out date))
                date = DateTime.Today;

            return date;
        }

        /// <summary>
        /// Converter o DateTime para String de Date(Universal)
        /// </summary>
        public static string ToStringUniversalDate(this DateTime self)
        {
            return self.ToStringUniversalDate("-");
        }

        /// <summary>
        /// Converter o DateTime para String de Date(Universal)
        /// </summary>
        public static string ToStringUniversalDate(this DateTime self, string separador)
        {
            return self.ToString("yyyy" + separador + "MM" + separador + "dd");
        }

        /// <summary>
        /// Converter o DateTime para String de Time(Universal)
        /// </summary>
        public static string ToStringUniversalTime(this DateTime self)
        {
            return self.ToStringUniversalTime("-");
        }

        /// <summary>
        /// Converter o DateTime para String de Time(Universal)
        /// </summary>
        public static string ToStringUniversalTime(this DateTime self, string separador)
        {
            return self.ToString("HH" + separador + "mm" + separador + "ss");
        }

        /// <summary>
        /// Converter o DateTime para String de DateTime(Universal)
        /// </summary>
        public static string ToStringUniversalDateTime(this DateTime self)
        {
            string date = self.ToStringUniversalDate("-");
            string time = self.ToStringUniversalTime("");

            // Example: 2018-06-01 12:35:10 gives "2018-06-01-123510".
            return $"{date}-{time}";
        }

        /// <summary>
        /// Converter o DateTime para String de Date(brasileiro)
        /// </summary>
        public static string ToStringBrDate(this DateTime self)
        {
            return self.ToStringBrDate("-");
        }

        /// <summary>
        /// Converter o DateTime para String de Date(brasileiro)
        /// </summary>
        public static string ToStringBrDate(this DateTime self, string separador)
        {
            return self.ToString("dd" + separador + "MM" + separador + "yyyy");
        }

        /// <summary>
        /// Converter o DateTime para String de Date(brasileiro)
        /// </summary>
        public static string ToStringBrDate(this DateTime? self, string separador, string defaultIfNull = null)
        {
            string resultado = defaultIfNull;

            if (self.HasValue)
            {
                resultado = self.Value.ToString("dd" + separador + "MM" + separador + "yyyy");
            }

            return resultado;
        }

        /// <summary>
        /// Formatar o valor para o formato atual.
        /// </summary>
        /// <param name="format">Format context.</param>
        /// <example>ToStringLocal("C") Return $100,000.00</example>
        public static string ToStringLocal(this decimal self, string format)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;

            return self.ToString(format, culture);
        }

        /// <summary>
        /// Converte a data para ISO8601.
        /// </summary>
        public static string ToUniversalIso8601(this DateTime dateTime)
        {
            // The "u" pattern ends in "Z"; replacing the space gives "2018-06-01T15:35:10Z".
            return dateTime.ToUniversalTime().ToString("u").Replace(" ", "T");
        }

        /// <summary>
        /// Gera um resultado numérico com 14 digitos. (YYYYMMDDHHMMSS) - Campo tipo Long.
        /// </summary>
        public static long ConverterParaNumero(this DateTime valor)
        {
            // Fourteen digits fit in a long, e.g. 20180601123510.
            return Convert.ToInt64(valor.SomenteNumeros());
        }

        /// <summary>
        /// Gera um resultado numérico com 17 digitos incluindo milisegundos. (YYYYMMDDHHMMSSfff) - Campo tipo Long.
        /// </summary>
        public static long ConverterParaNumeroComMilisegundos(this DateTime valor)
        {
            return (long.Parse(valor.ToString("yyyyMMddHHmmssfff")));
        }

        /// <summary>
        /// Retorna a data em formato DateTimeOffSet com a data e hora local da máquina e o timezone.
        /// </summary>
        public static DateTimeOffset ToDateTimeOffSet(this DateTime valor)
        {
            // The kind is overwritten, not converted, so a UTC value gets the local offset with
            // its clock time unchanged.
            return DateTime.SpecifyKind(valor, DateTimeKind.Local);
        }

        /// <summary>
        /// Retorna a data em formato DateTimeOffSet com a data e hora informada com um time zone customizado do usuario.
        /// </summary>
        public static DateTimeOffset ToDateTimeOffSet(this DateTime valor, string fusoHorario)
        {
            // fusoHorario must be an offset the parser accepts, such as "-03:00"; anything else
            // makes Parse throw.
            return DateTimeOffset.Parse(valor.ToString("yyyy-MM-ddTHH:mm:ss.fff") + fusoHorario);
        }

        /// <summary>
        /// Combina e converte a data e a hora informada em um objeto DateTime.
        /// Eg: data=27/10/1990 (dd/MM/yyyy)
        ///     hora=0800 (HHmm)
        /// </summary>
        /// <param name="data">Data no formato dd/MM/yyyy.</param>
        /// <param name="hora">Hora no formato hhmm</param>
        public static DateTime? ConvertToDateTimeFromParts(this string data, string hora)
        {
            DateTime? resultado = null;

            try
            {
                // DATA
                string txt;
                StringBuilder sb = new StringBuilder();

                //10 SE DATA ESTIVER EM FORMATO DATETIME
                if (data.Length > 10)
                {
                    txt = data.Substring(0, 10);
                }
                else
                {
                    txt = data;
                }

                sb.Append(txt + " ");

                // HORA
                if (hora.Contains(":"))
                {
                    txt = hora;
                }
                else
                {
                    txt = "";
                    // Digits are grouped in pairs, e.g. "0800" becomes "08:00"; an odd length
                    // makes Substring throw, and the catch returns null.
                    for (int i = 0; i < hora.Length; i += 2)
                    {
                        if (hora.Length >= i + 1)
                        {
                            if (txt != "")
                                txt += ":";
                            txt += hora.Substring(i, 2);
                        }
                    }
                }

                sb.Append(txt);
                txt = sb.ToString().Trim();

                resultado = txt.ToDateTimeOrNull();
            }
            catch (Exception)
            {
                resultado = null;

            }

            return resultado;
        }

        /// <summary>
        /// Formatar a data com inicio do dia, minuto, segundo e fração de segundo caso precise.
        /// </summary>
        public static DateTime FormatarDataHoraInicio(this DateTime self, int hora = 0, int minuto = 0, int segundo = 0, int milisegundo = 0)
        {
            // Invalid hour, minute or second values throw ArgumentOutOfRangeException.
            return new DateTime(self.Year, self.Month, self.Day, hora, minuto, segundo, milisegundo);
        }

        /// <summary>
        /// Formatar a data com final do dia, minuto, segundo e fração de segundo caso precise.
        /// </summary>
        public static DateTime FormatarDataHoraTermino(this DateTime self, int hora = 23, int minuto = 59, int segundo = 59, int milisegundo = 999)
        {
            return new DateTime(self.Year, self.Month, self.Day, hora, minuto, segundo, milisegundo);
        }

        /// <summary>
        /// Retorna o primeiro minuto do dia informado.
        /// Eg: 01/06/18 12:35:10.900 -> 01/06/18 00:00:00.000
        /// </summary>
        public static DateTime RetornarPrimeiroMinutoDoDia(this DateTime valor)
        {
            return valor.FormatarDataHoraInicio();
        }

        /// <summary>
        /// Retorna o ultimo minuto do dia infomado.
        /// Eg: 01/06/18 12:35:10.900 -> 01/06/18 23:59:59.999
        /// </summary>
        public static DateTime RetornarUltimoMinutoDoDia(this DateTime valor)
        {
            return valor.FormatarDataHoraTermino();
        }

        /// <summary>
        /// Retorna o ultimo dia do mes de uma data informada.
        /// </summary>
        public static DateTime RetornarUltimoDiaDoMes(this DateTime self)
        {
            int daysInMonth = DateTime.DaysInMonth(self.Year, self.Month);

            return new DateTime(self.Year, self.Month, daysInMonth);
        }

        /// <summary>
        /// Extrair hora da data informada.
        /// </summary>
        public static TimeSpan? GetTime(this DateTime? self)
        {
            if (!self.HasValue) return null;

            return self.Value.TimeOfDay;
        }

        /// <summary>
        /// Retorna o nome atual do dia da semana.
        /// </summary>
        public static string GetWeekDayName(this DateTime self, string pattern = "dddd")
        {
            return self.ToString(pattern, new CultureInfo("pt-BR"));
        }

        /// <summary>
        /// Retorna o nome atual do dia da semana.
        /// </summary>
        public static string GetWeekDayName(this DateTime? self)
        {
            // A null date falls back to DateTime.MinValue, so the name of that day is returned
            // instead of null.
            return GetWeekDayName(self ?? DateTime.MinValue);
        }

        /// <summary>
        /// Converte uma data e hora de Brasília para o horário local da máquina.
        /// </summary>
        /// <param name="self">Brasília date-time</param>
        /// <returns>Local Converted Date-time</returns>
        public static DateTime FromBrasiliaTimeToLocal(this DateTime self)
        {
            //  [Horário de Brasília (GMT-3)]
            //  Assuming that time is in Brasilia,
            //  First create a DateTimeOffset with self and timespan offset
            DateTimeOffset localTime = new DateTimeOffset(DateTime.SpecifyKind(self, DateTimeKind.Unspecified), new TimeSpan(-3, 0, 0));

            //  Then call ToLocalTime() to convert to machine local time.
            localTime = localTime.ToLocalTime();

            return localTime.DateTime;
        }

        /// <summary>
        /// Converte uma data e hora de acordo com o fuso horário específico do estado e cidade informado.
        /// </summary>
        /// <param name="self">Data e hora no fuso horário de brasília.</param>
        /// <param name="uf">Sigla do estado Ex: RJ.</param>
        /// <param name="cidade">(Opcional) Nome do município de forma completa. Ex: Rio de Janeiro.</param>
        /// <returns>Data no fuso horário definido pelo estado e cidade.</returns>
        public static DateTime FromBrasiliaTimeTo(this DateTime self, string uf, string cidade = null)
        {
            // #Obtendo o fuso
            if (fusoHelper == null)
            {
                fusoHelper = new FusoHorarioHelper();
            }
            int fuso = fusoHelper.ObterFusoEmHoras(self, uf, cidade);

            //  [Horário de Brasília (GMT-3)]
            //  Assuming that time is in Brasilia,
            //  First, create a DateTimeOffset with self and timespan offset
            DateTimeOffset localTime = new DateTimeOffset(DateTime.SpecifyKind(self, DateTimeKind.Unspecified), new TimeSpan(-3, 0, 0));

            //  Then call ToOffSet() to convert it to other timezones.
            localTime = localTime.ToOffset(new TimeSpan(fuso, 0, 0));

            return localTime.DateTime;
        }

        /// <summary>
        /// Retorna a diferença de tempo entre a data informada e a data atual.
        /// </summary>
        public static TimeSpan CalcularDiferenca(this DateTime self)
        {
            return DateTime.Now - self;
        }
    }
}
