/*
 * Appends text lines to one file fixed at construction, and reports success or the caught
 * exception through ExecutionResponse rather than throwing; one overload first checks the line
 * length.
 */
using Consumer.CommonObjects.Responses;
using System;
using System.IO;

namespace Consumer.Common.TextFiles
{
    public class GeradorArquivo
    {
        private string caminho;

        public GeradorArquivo(string caminhoCompleto)
        {
            caminho = caminhoCompleto;
        }

        private ExecutionResponse Escrever(string linha)
        {
            try
            {
                var conteudo = new[] { linha };
                // Opens the file, appends the line plus a newline and closes it on each call,
                // creating the file if absent.
                File.AppendAllLines(caminho, conteudo);
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        public ExecutionResponse EscreverLinha(string linha)
        {
            return Escrever(linha);
        }

        public ExecutionResponse EscreverLinha(string linha, int tamanhoValido)
        {
            var tamanhoAtual = (linha ?? "").Length;
            // A null line counts as length 0; "ABC" with 5 expected returns a failure naming 3 and
            // 5, and nothing is written.
            if (tamanhoAtual != tamanhoValido)
            {
                var mensagem = string.Format("O tamanho atual da linha ({0}) não corresponde com o esperado ({1})", tamanhoAtual, tamanhoValido) + Environment.NewLine + linha;
                return new ExecutionResponse(false, mensagem);
            }
            return Escrever(linha);
        }
    }
}
