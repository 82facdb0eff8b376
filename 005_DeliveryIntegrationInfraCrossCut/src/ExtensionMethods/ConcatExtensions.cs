using CALVONO.Common.Extensions;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    /// <summary>
    /// Builds "campo=valor" fragments and joined strings for text payloads.
    /// </summary>
    public static class ConcatExtensions
    {
        /// <summary>
        /// Método para concatenar os caracteres com uma tag
        /// </summary>
        /// <param name="campo">Nome da tag, exemplo: dt, cn, cpfFilial etc</param>
        /// <param name="valor">Valor da tag, BP00000123, 76576500000654</param>
        public static string Concatenar(this string campo, string valor)
        {
            return campo + "=" + valor;
        }

        /// <summary>
        /// Concatena o campo com o valor tratando caracteres inválidos e opção de retirar os não numéricos e limitar a quantidade de caracteres na saída
        /// </summary>
        /// <param name="campo">Nome da tag, exemplo: dt, cn, cpfFilial etc</param>
        /// <param name="valor">Valor da tag, BP00000123, 76576500000654</param>
        /// <param name="tratarCaracteresEspeciais">Remove tab, line feed, carriage return, e demais caracteres inválidos, substituíndo por " "</param>
        /// <param name="apenasDigitosNumericos">Remove tudo e dígitos não numéricos do campo valor</param>
        /// <param name="tamanhoMaximo">Corta caso o campo seja maior que o tamanho definido no paráetro</param>
        /// <returns></returns>
        public static string Concatenar(this string campo, string valor, [Optional] bool tratarCaracteresEspeciais, [Optional] bool apenasDigitosNumericos, [Optional] int? tamanhoMaximo)
        {
            if (tratarCaracteresEspeciais)
            {
                valor = valor.TratarCaracteresEspeciais();
            }

            if (apenasDigitosNumericos)
            {
                valor = valor.RetornarApenasNumeros();
            }

            if (tamanhoMaximo != null)
            {
                // Truncates to tamanhoMaximo characters after cleaning, so the limit applies to
                // the final value. A null valor throws here when a limit is given.
                if (valor.Length > tamanhoMaximo)
                {
                    valor = valor.Substring(0, ConvertExtensions.ToInt32(tamanhoMaximo));
                }
            }
            return campo.Concatenar(valor);
        }

        /// <summary>
        /// Método para concatenar os caracteres com uma tag
        /// </summary>
        /// <param name="campo">Nome da tag, exemplo: dt, cn, cpfFilial etc</param>
        /// <param name="valor">Valor da tag, BP00000123, 76576500000654</param>
        /// <param name="apenasData">Optional, define se irá separar a data do tempo, por padrão false</param>
        public static string Concatenar(this string campo, DateTime valor, [Optional]bool apenasData)
        {
            var tmpValor = "";

            if (apenasData)
            {
                tmpValor = valor.FormatarData();
            }
            else
            {
                tmpValor = valor.Formatar();
            }
            return campo.Concatenar(tmpValor);
        }

        /// <summary>
        /// Método para concatenar os caracteres com uma tag
        /// </summary>
        /// <param name="campo">Nome da tag, exemplo: dt, cn, cpfFilial etc</param>
        /// <param name="valor">Valor da tag no formato Formato iso 8601 do SEFAZ</param>
        public static string Concatenar(this string campo, DateTimeOffset valor)
        {
            var tmpValor = valor.Formatar();
            return campo.Concatenar(tmpValor);
        }

        /// <summary>
        /// Método para concatenar os caracteres com uma tag
        /// </summary>
        /// <param name="campo">Nome da tag, exemplo: dt, cn, cpfFilial etc</param>
        /// <param name="valor">Valor da tag, BP00000123, 76576500000654</param>
        public static string Concatenar(this string campo, int valor)
        {
            var tmpValor = valor.ToString();
            return campo.Concatenar(tmpValor);
        }

        /// <summary>
        /// Concatena o campo com o valor e dígitos significativos
        /// </summary>
        /// <param name="campo"></param>
        /// <param name="valor"></param>
        /// <param name="tamanho"></param>
        /// <returns></returns>
        public static string Concatenar(this string campo, int valor, int tamanho)
        {
            // Zero-pads to tamanho digits. For example, 42 with tamanho 4 gives "0042". Longer
            // numbers are not cut.
            var mascara = string.Format("D{0}", tamanho);
            var tmpValor = valor.ToString(mascara);
            return campo.Concatenar(tmpValor);
        }

        /// <summary>
        /// Método para concatenar os caracteres com uma tag
        /// </summary>
        /// <param name="campo">Nome da tag, exemplo: dt, cn, cpfFilial etc</param>
        /// <param name="valor">Valor da tag, BP00000123, 76576500000654</param>
        public static string Concatenar(this string campo, long valor)
        {
            var tmpValor = valor.ToString();
            return campo.Concatenar(tmpValor);
        }

        /// <summary>
        /// Método para concatenar os caracteres com uma tag
        /// </summary>
        /// <param name="campo">Nome da tag, exemplo: dt, cn, cpfFilial etc</param>
        /// <param name="valor">Valor da tag, BP00000123, 76576500000654</param>
        public static string Concatenar(this string campo, decimal valor)
        {
            // Uses the current culture, so the decimal separator may be a comma. Use the
            // casasDecimais overload when a dot is required.
            var tmpValor = valor.ToString();
            return campo.Concatenar(tmpValor);
        }

        /// <summary>
        /// Método para concatenar os caracteres com uma tag
        /// </summary>
        /// <param name="campo">Nome da tag, exemplo: dt, cn, cpfFilial etc</param>
        /// <param name="valor">Decimal do campo</param>
        /// <param name="casasDecimais">Casas decimais da string, sempre devolve com ponto</param>
        public static string Concatenar(this string campo, decimal valor, byte casasDecimais)
        {
            var tmpValor = valor.ConverterComCasasDecimais(casasDecimais, false);
            return campo.Concatenar(tmpValor);
        }

        /// <summary>
        /// Concatena chave e valor
        /// </summary>
        /// <param name="campo">Nome do parâmetro</param>
        /// <param name="chaveValor">Key value pair com chave e valor</param>
        public static string Concatenar(this string campo, List<KeyValuePair<string, string>> chaveValor)
        {
            // A null or empty list gives "campo=" rather than omitting the field.
            if (chaveValor == null || chaveValor.Count == 0)
            {
                return campo.Concatenar("");
            }

            var concatenado = new System.Text.StringBuilder();

            // Pairs are joined with "&" and are not URL-encoded. For example, [a=1, b=2] becomes
            // "campo=a=1&b=2".
            for (int i = 0; i < chaveValor.Count; i++)
            {
                //Primeiro da lista nao concatena "&"
                if (i >= 1)
                {
                    concatenado.Append("&");
                }
                concatenado.Append(chaveValor[i].Key + "=" + chaveValor[i].Value);
            }

            return campo.Concatenar(concatenado.ToString());
        }

        /// <summary>
        /// Concatena um array de string primitivos
        /// </summary>
        /// <param name="valores">Valores para concatenar</param>
        /// <param name="separador">Separador entre os grupos de string</param>
        /// <param name="ignorarNulosVazios">Default Ativado: Ignora itens vazios ou nulos</param>
        /// <returns></returns>
        public static string Concatenar(string[] valores, string separador, bool ignorarNulosVazios = true)
        {
            // Null and empty items are skipped only when ignorarNulosVazios is true. A
            // separator is added only between items that are kept.
            var resultado = new System.Text.StringBuilder();
            var primeiro = true;

            foreach (var item in valores)
            {
                if (ignorarNulosVazios && string.IsNullOrEmpty(item))
                {
                    continue;
                }

                if (!primeiro)
                {
                    resultado.Append(separador);
                }
                primeiro = false;

                resultado.Append(item);
            }

            return resultado.ToString();
        }

        /// <summary>
        /// Concatena um array de string primitivos
        /// </summary>
        /// <param name="valores">Valores para concatenar</param>
        /// <param name="separador">Separador entre os grupos de string</param>
        /// <param name="ignorarNulosVazios">Default Ativado: Ignora itens vazios ou nulos</param>
        /// <returns></returns>
        public static string Concatenar(this IEnumerable<string> valores, string separador, bool ignorarNulosVazios = true)
        {
            return Concatenar(valores.ToArray(), separador, ignorarNulosVazios);
        }
    }
}
