/*
 * Computes the Gregorian Easter Sunday of a year once, in the constructor, and derives Good
 * Friday, Carnival Tuesday and Corpus Christi from it as fixed day offsets on every read.
 */
using System;

namespace CALVONO.Common
{
    /// <summary>
    /// Feriados móveis do ano, todos contados a partir do domingo de Páscoa.
    /// </summary>
    public class FeriadoMovelHelper
    {
        public DateTime DiaPascoa { get; private set; }
        public DateTime SextaPaixao { get { return DiaPascoa.AddDays(-2); } }
        public DateTime TercaCarnaval { get { return DiaPascoa.AddDays(-47); } }
        public DateTime CorpusChristi { get { return DiaPascoa.AddDays(60); } }

        public FeriadoMovelHelper(int ano)
        {
            // Cálculo gregoriano da Páscoa (Meeus/Jones/Butcher).
            int a = ano % 19, b = ano / 100, c = ano % 100, d = b / 4, e = b % 4;
            int f = (b + 8) / 25, g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30;
            int i = c / 4, k = c % 4;
            int l = (32 + 2 * e + 2 * i - h - k) % 7;
            int m = (a + 11 * h + 22 * l) / 451;
            int mes = (h + l - 7 * m + 114) / 31;
            int dia = (h + l - 7 * m + 114) % 31 + 1;
            // Worked for 2024: h = 4, l = 5, m = 0, so 123 / 31 gives month 3 and 123 % 31 + 1
            // gives day 31, that is 31 March.
            DiaPascoa = new DateTime(ano, mes, dia);
        }
    }
}
