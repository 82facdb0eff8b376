/*
 * Builds a line-based text by collecting field entries in a list and joining them. A subclass
 * fills Itens in PrepararItens, usually through the Add overloads. ConverterParaTx2 clears the
 * list, calls that hook, then writes one line per item. Each typed Add formats field and value
 * with the shared Concatenar helper and appends the result. The overloads with an ignore flag skip
 * zero, null or empty values and return false, so callers can tell that nothing was written.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MelvoLix
{
    public abstract class Gerador : IGerador
    {
        /// <summary>
        /// Hook that a subclass implements to fill Itens. The flag is passed straight through from
        /// ConverterParaTx2.
        /// </summary>
        public abstract void PrepararItens(bool emiteNFViaComponente);
        public List<string> Itens { get; private set; }

        public Gerador()
        {
            Itens = new List<string>();
        }

        public string ConverterParaTx2(bool emiteNFViaComponente)
        {
            // Itens lives as long as the object, so each conversion starts empty. Anything added
            // outside PrepararItens is discarded by the next call.
            Itens.Clear();
            PrepararItens(emiteNFViaComponente);
            StringBuilder sb = new StringBuilder();

            foreach (string s in Itens)
            {
                // AppendLine puts the environment's newline after every item, including the last,
                // so the output ends with a line break. With no items the result is an empty
                // string.
                sb.AppendLine(s);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Appends an already formatted line as it is. Every typed overload ends up here.
        /// </summary>
        public void Add(string valor)
        {
            Itens.Add(valor);
        }

        public bool Add(string campo, string valor)
        {
            return Add(campo, valor, false);
        }

        public bool Add(string campo, string valor, bool ignorarVazioOuNulo)
        {
            // With the flag set, null or empty values are skipped and false is returned. Without
            // it, they are still passed to Concatenar.
            if (ignorarVazioOuNulo)
            {
                if (String.IsNullOrEmpty(valor))
                {
                    return false;
                }
            }

            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, DateTime valor, bool apenasData = false)
        {
            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor, apenasData);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, DateTimeOffset valor)
        {
            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor);

            Add(valorconcatenado);

            return true;
        }

        /// <summary>
        /// Widened to int and routed through the int overload with ignorarZero false, so a zero is
        /// still written.
        /// </summary>
        public bool Add(string campo, byte valor)
        {
            return Add(campo, (int) valor, false);
        }

        public bool Add(string campo, short valor)
        {
            return Add(campo, (int) valor, false);
        }

        public bool Add(string campo, short valor, int tamanho)
        {
            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor, tamanho);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, short? valor, int tamanho, bool ignorarZeroNulo)
        {
            if (ignorarZeroNulo)
            {
                // Null and zero are treated alike: both are skipped when the flag is set, and
                // otherwise written as 0 with the given tamanho.
                if ((valor ?? 0) == 0)
                {
                    return false;
                }
            }

            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor ?? 0, tamanho);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, int valor)
        {
            return Add(campo, valor, false);
        }

        public bool Add(string campo, int valor, bool ignorarZero)
        {
            if (ignorarZero)
            {
                if (valor == 0)
                {
                    return false;
                }
            }

            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, int valor, int tamanho)
        {
            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor, tamanho);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, long valor)
        {
            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, decimal valor)
        {
            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, decimal valor, byte casasDecimais)
        {
            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor, casasDecimais);

            Add(valorconcatenado);

            return true;
        }

        /// <summary>
        /// A null value is written as zero. This overload never skips a value.
        /// </summary>
        public bool Add(string campo, decimal? valor, byte casasDecimais)
        {
            string valorconcatenado =
                CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor ?? decimal.Zero, casasDecimais);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, decimal valor, byte casasDecimais, bool ignorarZero)
        {
            if (ignorarZero)
            {
                // Only an exact zero is skipped. For example, 0.001 with casasDecimais 2 is still
                // passed on to Concatenar.
                if (valor == decimal.Zero)
                {
                    return false;
                }
            }

            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor, casasDecimais);

            Add(valorconcatenado);

            return true;
        }

        public bool Add(string campo, decimal? valor, byte casasDecimais, bool ignorarZeroOrNulo)
        {
            if (ignorarZeroOrNulo)
            {
                // Null counts as zero here, so both are skipped when the flag is set, and
                // otherwise both are written as zero.
                if ((valor ?? 0) == decimal.Zero)
                {
                    return false;
                }
            }

            string valorconcatenado = CALVONO.Common.Extensions.ConcatenacaoExtensions.Concatenar(campo, valor ?? decimal.Zero, casasDecimais);

            Add(valorconcatenado);

            return true;
        }
    }
}
