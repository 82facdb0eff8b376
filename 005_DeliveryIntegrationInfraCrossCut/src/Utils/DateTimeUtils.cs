/*
 * Works out a state's UTC offset in whole hours for a given date and can format it as "±HH:00". A
 * daylight saving window is computed for the season that contains the date. It starts on the third
 * Sunday of October and ends on the Saturday before the third Sunday of February, unless a listed
 * exception date replaces either end. No window applies to seasons starting in 2019 or later.
 */
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeliveryIntegration.Infra.CrossCutting.Utils
{
    public class DateTimeUtils
    {
        /// <summary>
        /// Tries days 1 to 7. One of them is always a Sunday, so the starting DateTime.Today value
        /// is always replaced. For example, October 2017 gives the 1st and February 2018 gives the
        /// 4th. An invalid year or month makes the DateTime constructor throw.
        /// </summary>
        public static DateTime ObterPrimeiroDomingo(int ano, int mes)
        {
            var data = DateTime.Today;

            for (int dia = 1; dia <= 7; dia++)
            {
                data = new DateTime(ano, mes, dia);

                if ((int)data.DayOfWeek == ((int)DayOfWeek.Sunday))
                {
                    break;
                }
            }
            return data;
        }

        public static DateTime PrimeiraHora(DateTime valor)
        {
            return valor.Date;
        }

        public static DateTime UltimaHora(DateTime valor)
        {
            DateTime dt = PrimeiraHora(valor);
            // Next midnight minus one tick gives 23:59:59.9999999 on the same day, so any time on
            // the last day still falls inside the window.
            dt = dt.AddDays(1).AddTicks(-1);

            return dt;
        }

        /// <summary>
        /// Returns the offset, for example -3 or -2. An unknown or null uf uses the default branch,
        /// and cidade matters only for "MT".
        /// </summary>
        public static short ObterFusoEmHoras(DateTime dataHora, string uf, string cidade = null)
        {
            if (cidade != null)
            {
                cidade = FormatExtensions.RemoverAcentuacao(cidade);
            }

            short fuso = 0;

            bool teveHorarioDeVerao = true;

            //O ano que terminou o horario de verão
            var anoFimHorarioVerao = dataHora.Year;

            //O ano que iniciou o horario de verão
            var anoInicioHorarioVerao = dataHora.Year;

            const int MesInicioHorarioVerao = 10;
            const int MesFimHorarioVerao = 2;

            // From October onward the season started this year and ends next year. Before October
            // it started last year and ends this year. For example, 2018-12-10 and 2019-01-10 both
            // belong to the 2018/2019 season, while 2018-06-10 belongs to 2017/2018.
            if (dataHora.Month >= MesInicioHorarioVerao)
            {
                anoFimHorarioVerao++;
            }
            else
            {
                anoInicioHorarioVerao--;
            }

            //Verifica se é o ano de 2.019, que o horario de verão foi encerrado
            if (anoInicioHorarioVerao >= 2019)
            {
                // For example, 2019-11-01 gives anoInicioHorarioVerao 2019, so every state takes
                // its non-daylight-saving offset.
                teveHorarioDeVerao = false;
            }

            //Obtem algum ano com exceção na mudança do horário de verão
            DateTime? inicioExcecaoHorarioVerao = RetornarExcecaoInicio(anoInicioHorarioVerao);
            DateTime? fimExcecaoHorarioVerao = RetornarExcecaoTermino(anoFimHorarioVerao);

            //Caso seja nulo, significa que nao há exceção, portanto, o horario de verão ocorreu normalmente
            if (inicioExcecaoHorarioVerao == null)
            {
                var primeiroDomingo = ObterPrimeiroDomingo(anoInicioHorarioVerao, MesInicioHorarioVerao);
                inicioExcecaoHorarioVerao = primeiroDomingo.AddDays(14); //O dia 14 adicionado dará o 3 domingo do mes
            }

            //Caso seja nulo, significa que nao há exceção, portanto, o termino do horario de verão ocorreu normalmente
            if (fimExcecaoHorarioVerao == null)
            {
                var primeiroDomingo = ObterPrimeiroDomingo(anoFimHorarioVerao, MesFimHorarioVerao);

                fimExcecaoHorarioVerao = primeiroDomingo.AddDays(13); //O dia 13 adicionado dará o sábado anterior ao 3 domingo do mes
            }

            // Widens the window to whole days. Worked example: 2017-10-01 is a Sunday, so the
            // start is 2017-10-15 00:00. 2018-02-04 is the first Sunday, so the end is 2018-02-17
            // 23:59:59.9999999.
            inicioExcecaoHorarioVerao = PrimeiraHora(inicioExcecaoHorarioVerao.Value);
            fimExcecaoHorarioVerao = UltimaHora(fimExcecaoHorarioVerao.Value);

            // The 2018/2019 season uses the exception dates 2018-11-04 and 2019-02-16. So "SP" on
            // 2018-12-10 gives -2, and on 2019-03-01 gives -3.
            switch (uf)
            {
                case "AL":
                case "AP":
                case "CE":
                case "PE":
                case "SE":
                case "BA":
                case "MA":
                case "PA":
                case "PB":
                case "PI":
                case "RN":
                    //Horário de Brasília (BRT): UTC -3
                    fuso = -3;
                    break;

                case "AC":
                    fuso = -5;
                    break;

                case "AM":
                case "RO":
                case "RR":
                    fuso = -4;
                    break;

                case "SP":
                case "SC":
                case "GO":
                case "TO":
                case "PR":
                case "DF":
                case "ES":
                case "RS":
                case "MG":
                case "RJ":
                    
                    // All three conditions must hold. Inside the window in a season before 2019
                    // gives -2, otherwise -3.
                    if (dataHora >= inicioExcecaoHorarioVerao && dataHora <= fimExcecaoHorarioVerao && teveHorarioDeVerao)
                    {
                        fuso = -2;
                    }
                    else
                    {
                        fuso = -3;
                    }
                    break;

                case "MT":
                    //Em Mato Grosso (Agua Boa), não entra nas regras de horario de verão
                    //Barra do Garça - Mato Grosso
                    if (cidade != null && cidade.ToLower().In(new[] { "agua boa", "barra do garcas" }))
                    {
                        if (dataHora >= inicioExcecaoHorarioVerao && dataHora <= fimExcecaoHorarioVerao && teveHorarioDeVerao)
                        {
                            fuso = -2;
                        }
                        else
                        {
                            fuso = -3;
                        }
                    }
                    else
                    {
                        if (dataHora >= inicioExcecaoHorarioVerao && dataHora <= fimExcecaoHorarioVerao && teveHorarioDeVerao)
                        {
                            fuso = -3;
                        }
                        else
                        {
                            fuso = -4;
                        }
                    }
                    break;

                // Covers every uf not listed, including null. These use -3 inside the window and
                // -4 outside it, the same as "MT" outside the two listed cities.
                default:
                    if (dataHora >= inicioExcecaoHorarioVerao && dataHora <= fimExcecaoHorarioVerao && teveHorarioDeVerao)
                    {
                        fuso = -3;
                    }
                    else
                    {
                        fuso = -4;
                    }
                    break;
            }
            return fuso;
        }

        /// <summary>
        /// Formats the offset from ObterFusoEmHoras. No city is passed, so "MT" always takes its
        /// non-city branch.
        /// </summary>
        public static string ObterFuso(DateTime dataHora, string uf)
        {
            string sinal = "";
            string horas = null;
            string minutos = null;
            short fuso = ObterFusoEmHoras(dataHora, uf);

            if (fuso < 0)
            {
                sinal = "-";
            }

            // Adding 100 keeps two digits after the first character. For example, -3 becomes 103,
            // then "03", and the method returns "-03:00". An offset of 0 returns "00:00" with no
            // sign.
            horas = Convert.ToString(100 + Math.Abs(fuso)).Substring(1, 2);
            minutos = "00";

            return sinal + horas + ":" + minutos;
        }

        private static DateTime? RetornarExcecaoInicio(int ano)
        {
            DateTime? cont = null;

            #region Exceções
            //Incluir aqui exceções para inicio de horário de verão
            var listaDias = new List<DateTime>();
            var quatro = new DateTime(2018, 11, 4);

            listaDias.Add(quatro);
            #endregion
            // FirstOrDefault on DateTime values returns DateTime.MinValue when no year matches.
            // The check below turns that into null so the caller falls back to the computed date.
            cont = listaDias.Where(r => r.Year == ano).FirstOrDefault();

            if (cont == DateTime.MinValue)
            {
                cont = null;
            }

            return cont;
        }

        private static DateTime? RetornarExcecaoTermino(int ano)
        {
            DateTime? cont = null;

            #region Exceções
            //Incluir aqui exceções para termino de horário de verão
            var listaDias = new List<DateTime>();
            var dezesseis = new DateTime(2019, 02, 16);
            listaDias.Add(dezesseis);
            #endregion
            // Same pattern as RetornarExcecaoInicio. Only the year of anoFimHorarioVerao is
            // matched, so 2019 yields 2019-02-16.
            cont = listaDias.Where(r => r.Year == ano).FirstOrDefault();

            if (cont == DateTime.MinValue)
            {
                cont = null;
            }

            return cont;
        }
    }
}
