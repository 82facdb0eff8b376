using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CALVONO.Common.Extensions
{
    public static class ConcatenacaoExtensions
    {
        #region Extension Methods

        /// <summary>
        /// Método que concatena um valor no Texto sem verificação.
        /// Eg: field=value
        /// </summary>
        public static string Concatenar(this string self, string valor)
        {
            // Produces "field=value"; neither part is escaped, so an "=" or "&" inside value stays
            // in the output.
            return self + "=" + valor;
        }

        /// <summary>
        /// Método que concatena um valor no Texto sem verificação.
        /// Eg: field=value separator fieldtwo=valuetwo
        /// </summary>
        public static string Concatenar(this string self, string valor, string separador)
        {
            return self + separador + valor;
        }

        /// <summary>
        /// Método que concatena um valor no Texto verificando antes.
        /// </summary>
        public static string Concatenar(this string campo,
                                                string valor,
                                                bool tratarCaracteresEspeciais = false,
                                                bool apenasDigitosNumericos = false,
                                                int? tamanhoMaximo = null)
        {
            /* Opções */
            if (tratarCaracteresEspeciais)
                valor = FormatacaoHelper.TratarCaracteresEspeciais(valor);

            if (apenasDigitosNumericos)
                valor = valor.SelecionarDigitosNumericos();

            // Truncation runs after character handling and digit filtering, so the limit applies
            // to the final text.
            if (tamanhoMaximo != null && valor.Length > tamanhoMaximo)
                valor = valor.Substring(0, tamanhoMaximo.ToInt32());

            return Concatenar(campo, valor);
        }

        /// <summary>
        /// Método que concatena a data informada no campo, como padrão retorna formatada com horas e minutos. (ddMMyyyy HHmm)
        /// </summary>
        public static string Concatenar(this string campo,
                                        DateTime valor,
                                        bool apenasData = false)
        {
            string resultado = "";

            if (apenasData)
            {
                resultado = FormatacaoHelper.FormatarData(valor);
            }
            else
            {
                resultado = FormatacaoHelper.Formatar(valor);
            }

            return Concatenar(campo, resultado);
        }

        /// <summary>
        /// Método que concatena a data informada no campo no formato padrão. (yyyy-MM-ddTHH:mm:sszzz)
        /// </summary>
        public static string Concatenar(this string campo,
                                        DateTimeOffset valor)
        {
            string resultado = valor.Formatar();

            return Concatenar(campo, resultado);
        }

        /// <summary>
        /// Método que concatena um valor no Texto sem verificação.
        /// </summary>
        public static string Concatenar(this string campo, int valor)
        {
            string resultado = valor.ToString();
            return Concatenar(campo, resultado);
        }

        /// <summary>
        /// Método que concatena um valor no Texto com verificação para preencher o com zeros para o tamanho desejado. (utiliza o conversor de int)
        /// </summary>
        public static string Concatenar(this string campo, int valor, int tamanho)
        {
            // Example: value 7 with size 3 uses format "D3" and gives "007"; a longer number is
            // not cut.
            string zeros = String.Format("D{0}", tamanho);
            string resultado = valor.ToString(zeros);
            return Concatenar(campo, resultado);
        }

        /// <summary>
        /// Método que concatena um valor no Texto sem verificação.
        /// </summary>
        public static string Concatenar(this string campo, long valor)
        {
            string resultado = valor.ToString();
            return Concatenar(campo, resultado);
        }

        /// <summary>
        /// Método que concatena um valor decimal no Texto sem verificação.
        /// </summary>
        public static string Concatenar(this string campo, decimal valor)
        {
            // Uses the current culture, so the decimal separator depends on the machine.
            string resultado = valor.ToString();
            return Concatenar(campo, resultado);
        }

        /// <summary>
        /// Método que concatena um valor decimal com qtd de casas decimais informadas no valor e no próprio campo, qtd definida na Máscara do Campo.
        /// </summary>
        public static string Concatenar(this string campo, decimal valor, byte casasDecimais)
        {
            string resultado = valor.ConverterComCasasDecimais(casasDecimais);
            return Concatenar(campo, resultado);
        }

        /// <summary>
        /// Método que concatena uma lista de chave-valor no Texto sem verificação.
        /// </summary>
        /// <param name="campo">Texto onde os valores serão concatenados.</param>
        /// <param name="chaveValor">Lista de KeyValuePair contendo a chave e o valor.</param>
        public static string Concatenar(this string campo, List<KeyValuePair<string, string>> chaveValor)
        {
            // An empty or null list still emits "field=" so the key is always present.
            if (chaveValor == null || chaveValor.Count == 0) return Concatenar(campo, "");

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < chaveValor.Count; i++)
            {
                if (i >= 1)
                    sb.Append("&");

                // Pairs are joined query-string style, e.g. "campo=a=1&b=2", with no escaping of
                // keys or values.
                sb.Append(chaveValor[i].Key + "=" + chaveValor[i].Value);
            }

            return Concatenar(campo, sb.ToString());
        }

        /// <summary>
        /// Concatena uma lista de valores de texto e retorna o texto concatenado.
        /// </summary>
        /// <param name="ignorarNulosVazios">Indica se os valores nulos ou vazios serão ignorados.</param>
        public static String Concatenar(String[] valores, String separador, bool ignorarNulosVazios = true)
        {
            var sb = new StringBuilder();
            var primeiro = true;

            foreach (var valor in valores)
            {
                //Verifica se deve adicionar a string nula ou vazia
                if (string.IsNullOrEmpty(valor))
                {
                    // With ignorarNulosVazios false a null still adds a separator, giving e.g.
                    // "a,,b".
                    if (ignorarNulosVazios) continue;
                }

                if (!primeiro)
                    sb.Append(separador);
                primeiro = false;

                sb.Append(valor);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Concatena uma lista de valores de texto e retorna o texto concatenado.
        /// </summary>
        /// <param name="valores">Colecao contendo valores de texto.</param>
        /// <param name="separador">Indica o valor de separacao dos textos concatenados. </param>
        /// <param name="ignorarNulosVazios">Indica se os valores nulos ou vazios serão ignorados.</param>
        public static String Concatenar(this IEnumerable<String> valores, String separador, bool ignorarNulosVazios = true)
        {
            var valoresArrayText = valores.ToArray();
            return Concatenar(valoresArrayText, separador, ignorarNulosVazios);
        }

        /// <summary>
        /// Concatena uma lista de valores de qualquer classe de forma dinamica.
        /// </summary>
        /// <typeparam name="T">Tipo que será concatenado.</typeparam>
        /// <param name="valores">Coleção contendo os valores a serem concatenados.</param>
        /// <param name="conversor">Função que ira extrair o texto de cada elemento da coleção de acordo com a função informada.</param>
        /// <param name="separador">Indica o valor de separacao dos textos concatenados. </param>
        /// <param name="ignorarNulosVazios">Indica se os valores nulos ou vazios serão ignorados.</param>
        public static String Concatenar<T>(this IEnumerable<T> valores, Func<T, String> conversor, String separador, bool ignorarNulosVazios = true)
        {
            String retorno;

            List<String> listaValores = new List<string>();

            try
            {
                String txt;
                foreach (var item in valores)
                {
                    txt = conversor(item);
                    listaValores.Add(txt);
                }

                retorno = listaValores.Concatenar(separador, ignorarNulosVazios);
            }
            catch (Exception)
            {
                // Any exception from the converter or the collection yields null for the whole
                // result instead of propagating.
                retorno = null;
            }

            return retorno;
        }

        #endregion Extension Methods
    }
}
