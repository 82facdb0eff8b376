/*
 * Holds the column widths a receipt layout uses and splits text into fixed-width pieces. The
 * constructor fixes the quantity, price, blank and value widths and derives the two description
 * widths from the line width, so subclasses read these protected values instead of recomputing
 * them. QuebrarLinha then cuts a string into consecutive pieces no longer than a given width.
 */
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Pedidos.Formatadores
{
    public abstract class FormatadorCupom
    {
        protected int TamanhoLinha { get; private set; }
        protected int ItemTamanhoQuantidade { get; private set; }
        protected int ItemTamanhoPreco { get; private set; }
        protected int ItemTamanhoDescricao { get; private set; }

        protected int TotalTamanhoVazia { get; private set; }
        protected int TotalTamanhoValor { get; private set; }
        protected int TotalTamanhoDescricao { get; private set; }

        public FormatadorCupom(int tamanhoLinha = 44)
        {
            TamanhoLinha = tamanhoLinha;
            ItemTamanhoQuantidade = 5;
            ItemTamanhoPreco = 10;
            TotalTamanhoVazia = 14;
            TotalTamanhoValor = 10;

            // With the default width of 44, the item description gets 44 - (5 + 10) = 29 columns
            // and the total description below gets 44 - (14 + 10) = 20.
            ItemTamanhoDescricao = TamanhoLinha - (ItemTamanhoQuantidade + ItemTamanhoPreco);
            TotalTamanhoDescricao = TamanhoLinha - (TotalTamanhoVazia + TotalTamanhoValor);
        }

        protected string[] QuebrarLinha(string conteudo, int tamanho)
        {
            List<string> listaLinhas = new List<string>();
            var posicaoLeitura = 0;
            var tamanhoLeitura = 0;
            var temp = "";

            while (posicaoLeitura < conteudo.Length)
            {
                tamanhoLeitura = tamanho;

                // The last piece is shortened to what remains, so 10 characters at width 4 give 4,
                // 4 and 2; an empty string yields an empty array.
                if (posicaoLeitura + tamanhoLeitura > conteudo.Length)
                {
                    tamanhoLeitura = conteudo.Length - posicaoLeitura;
                }

                temp = conteudo.Substring(posicaoLeitura, tamanhoLeitura);
                listaLinhas.Add(temp);
                posicaoLeitura += tamanhoLeitura;
            }

            return listaLinhas.ToArray();
        }
    }
}
