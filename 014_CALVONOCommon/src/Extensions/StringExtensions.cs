using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using CALVONO.Common.Extensions;

namespace CALVONO.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Retorna os caracters do lado esquerdo da string.
        /// </summary>
        /// <param name="valor">String.</param>
        /// <param name="tamanho">Tamanho.</param>
        /// <param name="removerVazios">Se true, executa o Trim no resultado.</param>
        public static string LadoEsquerdo(this string valor, int tamanho, bool removerVazios)
        {
            string resultado = valor;

            if (valor == null) return null;

            // A size at or above the length returns the whole string; a negative size makes
            // Substring throw.
            if (tamanho < valor.Length)
                resultado = valor.Substring(0, tamanho);

            if (removerVazios) resultado = resultado.Trim();

            return resultado;
        }

        /// <summary>
        /// Retorna os caracters do lado esquerdo da string não removendo os caracteres vazios.
        /// </summary>
        /// <param name="valor">String.</param>
        /// <param name="tamanho">Tamanho.</param>
        public static string LadoEsquerdo(this string valor, int tamanho)
        {
            return LadoEsquerdo(valor, tamanho, false);
        }

        /// <summary>
        /// Retorna os caracters do lado direito da string.
        /// </summary>
        /// <param name="valor">String.</param>
        /// <param name="tamanho">Tamanho.</param>
        /// <param name="removerVazios">Se true, executa o Trim no resultado.</param>
        public static string LadoDireito(this string valor, int tamanho, bool removerVazios)
        {
            string resultado = valor;

            if (valor == null) return null;

            if (tamanho < valor.Length)
            {
                // Example: "ABCDEF" with size 2 gives start 4 and result "EF".
                int start = valor.Length - tamanho;
                resultado = valor.Substring(start, tamanho);
            }

            if (removerVazios) resultado = resultado.Trim();

            return resultado;
        }

        /// <summary>
        /// Retorna os caracters do lado direito da string não removendo os caracteres vazios.
        /// </summary>
        /// <param name="valor">String.</param>
        /// <param name="tamanho">Tamanho.</param>
        public static string LadoDireito(this string valor, int tamanho)
        {
            return LadoDireito(valor, tamanho, false);
        }

        /// <summary>
        /// Retorna o texto sem salto de linha
        /// </summary>
        /// <param name="valor">Texto onde serão removidos os saltos de linha.</param>
        /// <param name="substituirQuebraPor">Substitui o envio de quebra pelo caracter informado. Default: Espaco</param>
        public static string RemoverQuebraLinha(this string valor, string substituirQuebraPor = " ")
        {
            if (String.IsNullOrEmpty(valor)) return valor;

            StringBuilder sb = new StringBuilder();
            // Empty lines are dropped, so "a\n\nb" becomes "a b" rather than "a  b".
            foreach (var linha in valor.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (sb.Length > 0)
                    sb.Append(substituirQuebraPor ?? " ");

                sb.Append(linha);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Quebra o string em multiplas linhas.
        /// </summary>
        public static string[] QuebrarLinhas(this string self, string[] opcoes)
        {
            string[] _arrayRetorno = new string[0];

            if (string.IsNullOrEmpty(self)) return _arrayRetorno;

            _arrayRetorno = self.Split(opcoes, StringSplitOptions.None);

            return _arrayRetorno;
        }

        /// <summary>
        /// Quebra o string em multiplas linhas.
        /// </summary>
        public static string[] QuebrarLinhas(this string self)
        {
            // The third entry is the literal four characters backslash, r, backslash, n, so text
            // holding escaped line breaks is also split.
            var opcoes = new string[] { "\r\n", "\n", @"\r\n" };
            return QuebrarLinhas(self, opcoes);
        }

        /// <summary>
        /// Preenche uma string com o caracter informado o numero de vezes informado.
        /// </summary>
        /// <param name="self">Variável string.</param>
        /// <param name="tamanhoFinal">Tamanho final que a string terá após o preenchimento.</param>
        /// <param name="caracter">Caracter a ser utilizado para preencher a string até atingir o tamanho final informado.</param>
        /// <param name="lado">Lado no qual o caracter será concatenado na string em branco.</param>
        /// <param name="truncarSeOriginalForMaior">Indica se deverá truncar a string original caso seu tamanho seja maio que o informado para preenchimento.</param>
        public static string PreencherCom(this string self, short tamanhoFinal, char caracter, Lados lado, bool truncarSeOriginalForMaior = false)
        {
            // A Lados value other than Esquerdo or Direito leaves this null and null is returned.
            string stringRetorno = null;
            int qtdeCaracterOriginais = 0;

            // Verifica se foi informado a string de origem
            if (!string.IsNullOrEmpty(self))
            {
                qtdeCaracterOriginais = self.Length;

                // Verifica se o string de origem é maior ou igual ao tamanho a ser preenchido
                if (qtdeCaracterOriginais >= tamanhoFinal)
                {
                    // Verifica se deve ser truncado o resultado
                    if (truncarSeOriginalForMaior)
                        stringRetorno = self.Substring(0, tamanhoFinal);
                    else
                        stringRetorno = self;

                    return stringRetorno;
                }
            }

            // Calcula a diferença para preenchimento
            int qtdePreenchimento = tamanhoFinal - qtdeCaracterOriginais;

            // Cria uma string com preenchimento conforme especificado
            string preenchimento = new string(caracter, qtdePreenchimento);

            // Concatena o resultado da nova string conforme lado de preenchimento
            if (lado == Lados.Esquerdo)
                stringRetorno = preenchimento + self;
            else if (lado == Lados.Direito)
                stringRetorno = self + preenchimento;

            return stringRetorno;
        }

        /// <summary>
        /// Preenche o valor com zeros a esquerda.
        /// </summary>
        /// <param name="valor">Valor.</param>
        /// <param name="tamanho">Tamanho que será preenchido.</param>
        public static string PreencherComZerosEsquerda(this string valor, short tamanho)
        {
            // Longer values are never truncated here: "12345" with size 3 stays "12345".
            return valor.PreencherCom(tamanho, Convert.ToChar("0"), Lados.Esquerdo);
        }

        /// <summary>
        /// Seleciona apenas os digitos da string informada.
        /// </summary>
        /// <param name="valor">Valor.</param>
        /// <returns>Retorna uma nova String somente com os digitos.</returns>
        public static string SelecionarApenasNumeros(this string valor)
        {
            if (valor == null) return null;

            return new string(valor
                                .Where(Char.IsDigit)
                                .ToArray());
        }

        /// <summary>
        /// Verifica se a string tem conteúdo (não é nula nem vazia).
        /// </summary>
        public static bool IsNotNullOrEmpty(this string self)
        {
            return !string.IsNullOrEmpty(self);
        }

        /// <summary>
        /// Verifica se uma string está dentro de uma lista informada.
        /// </summary>
        /// <param name="self">Texto que será pesquisado.</param>
        /// <param name="list">Lista com as opcoes a serem verificadas.</param>
        /// <returns>Retorna true se existir ou false caso contrário.</returns>
        public static bool In(this string self, params string[] list)
        {
            bool retorno = false;

            for (int i = 0; i < list.Length; i++)
            {
                // Ordinal, case-sensitive comparison; a null self throws.
                if (self.Equals(list[i]))
                {
                    retorno = true;
                    break;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Verifica se a string possui somente numeros.
        /// </summary>
        public static bool VerificarSomenteNumeros(this string self)
        {
            bool retorno = false;

            if (string.IsNullOrEmpty(self)) return retorno;

            if (self.All(Char.IsDigit)) retorno = true;

            return retorno;
        }

        /// <summary>
        /// Extrai apenas digitos numericos do texto. Usado para a pesquisa BabySearch(Pesquisa inteligente que busca em multiplas palavras).
        /// </summary>
        /// <param name="s">Texto de pesquisa</param>
        /// <returns>Texto com somente numeros.</returns>
        public static string ExtrairNumerosStringPesquisa(this string s)
        {
            // Unlike SelecionarApenasNumeros, a null input throws instead of returning null.
            return new string(s.ToCharArray()
                                .Where(c => char.IsDigit(c))
                                .ToArray());
        }

        /// <summary>
        /// Divide a string em partes com o tamanho especificado.
        /// </summary>
        /// <param name="self">Texto a ser dividido.</param>
        /// <param name="tamanho">Tamanho da parte.</param>
        /// <returns>IEnumerable contendo os textos com o tamanho especificado.</returns>
        public static IEnumerable<string> Dividir(this string self, int tamanho)
        {
            var partes = new List<string>();

            if (string.IsNullOrEmpty(self)) return partes;

            // A size of zero or less with a longer text would never advance the loop; callers must
            // pass a positive size.
            if (self.Length <= tamanho)
            {
                partes.Add(self);
                return partes;
            }

            var index = 0;
            do
            {
                //Verifica se o tamanho do texto restante so é maior que a parte que pode ser dividida
                var tamanhoAserUsado = self.Length > (index + tamanho) ? tamanho : self.Length - index;
                var textoDividido = self.Substring(index, tamanhoAserUsado);

                partes.Add(textoDividido);

                index += tamanhoAserUsado;
            }
            while (index < self.Length);

            return partes;
        }

        /// <summary>
        /// Transforma um texto de entrada com caracteres especiais retornando a sua forma sem acentuação ou caracteres especiais.
        /// </summary>
        /// <param name="self">Texto onde os caracteres especiais ou não ascii serão removidos.</param>
        /// <param name="substituirCom">Caracteres que serão usados para fazer a substituição. Default: "" Espaco vazio.</param>
        /// <returns>String com os caracteres especiais/não-Ascii removidos.</returns>
        public static string RemoverNaoAscii(this string self, string substituirCom = "")
        {
            // Keeps only printable ASCII from space to tilde, so accented letters, tabs and line
            // breaks are all replaced.
            var regex = new Regex(@"[^ -~]+");
            return regex.Replace(self, substituirCom);
        }

        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            // A null source makes the comparison null, which is false, so null never contains
            // anything.
            return source?.IndexOf(value, comparisonType) >= 0;
        }
    }
}
