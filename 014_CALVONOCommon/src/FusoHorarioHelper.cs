using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CALVONO.Common
{
    /// <summary>
    /// Fuso horário (em relação ao UTC) de cada estado, com os municípios que fogem ao fuso do estado
    /// e o horário de verão do período 2008-2019 (Decreto 6.558/2008, extinto pelo Decreto 9.772/2019).
    /// </summary>
    public class FusoHorarioHelper
    {
        private static readonly string[] UFsMenos4 = { "AM", "MS", "MT", "RO", "RR" };
        private static readonly string[] UFsMenos5 = { "AC" };
        private static readonly string[] UFsHorarioVerao = { "RS", "SC", "PR", "SP", "RJ", "ES", "MG", "GO", "MS", "MT", "DF" };
        private static readonly string[] MunicipiosAmazonasMenos5 =
        {
            "ATALAIA DO NORTE", "BENJAMIN CONSTANT", "BOCA DO ACRE", "EIRUNEPE", "ENVIRA", "GUAJARA", "IPIXUNA",
            "ITAMARATI", "JUTAI", "LABREA", "PAUINI", "SAO PAULO DE OLIVENCA", "TABATINGA"
        };

        /// <summary>
        /// Retorna o fuso no formato "-03:00".
        /// </summary>
        public string ObterFuso(DateTime valor, string uf)
        {
            int horas = ObterFusoEmHoras(valor, uf);
            return (horas < 0 ? "-" : "+") + Math.Abs(horas).ToString("00") + ":00";
        }

        public int ObterFusoEmHoras(DateTime valor, string uf, string cidade = null)
        {
            uf = (uf ?? "").Trim().ToUpper();
            // Sem acentos pela decomposição Unicode (Encoding "iso-8859-8" de RemoverAcentos não tira acentos no Mono).
            string municipio = new string((cidade ?? "").Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).Trim().ToUpper();

            int fuso = -3;
            if (uf == "PE" && municipio == "FERNANDO DE NORONHA")
                fuso = -2;
            else if (UFsMenos5.Contains(uf) || (uf == "AM" && MunicipiosAmazonasMenos5.Contains(municipio)))
                fuso = -5;
            else if (UFsMenos4.Contains(uf))
                fuso = -4;

            if (UFsHorarioVerao.Contains(uf) && EmHorarioVerao(valor))
                fuso++;

            return fuso;
        }

        private static bool EmHorarioVerao(DateTime valor)
        {
            // O período começa num ano e termina em fevereiro do ano seguinte.
            int anoInicio = valor.Month >= 7 ? valor.Year : valor.Year - 1;
            if (anoInicio < 2008 || anoInicio > 2018)
                return false;

            DateTime inicio = anoInicio == 2018 ? Domingo(2018, 11, 1) : Domingo(anoInicio, 10, 3);
            DateTime fim = Domingo(anoInicio + 1, 2, 3);
            // Quando o fim cai no domingo de carnaval, passa para o domingo seguinte.
            if (fim == new FeriadoMovelHelper(anoInicio + 1).TercaCarnaval.AddDays(-2))
                fim = fim.AddDays(7);

            return valor >= inicio && valor < fim;
        }

        private static DateTime Domingo(int ano, int mes, int ordem)
        {
            var dia = new DateTime(ano, mes, 1);
            while (dia.DayOfWeek != DayOfWeek.Sunday)
                dia = dia.AddDays(1);
            return dia.AddDays(7 * (ordem - 1));
        }
    }
}
