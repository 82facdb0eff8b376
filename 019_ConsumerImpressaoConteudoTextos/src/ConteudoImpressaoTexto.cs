/*
 * Builds a plain-text receipt by appending formatted lines to one shared buffer that ToString
 * returns. Inicializar must run first: it stores the settings and the paper width that WrapString
 * converts to a column count. AddItem wraps and optionally centers single texts. AddItems joins a
 * list of texts into one description plus a right-aligned price. The dotted line, and the logo,
 * image and QR code calls that add nothing, fill out the same content contract.
 */
using Consumer.Impressao;
using Consumer.Impressao.Itens;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Consumer.ImpressaoConteudo.Textos
{
    public class ConteudoImpressaoTexto : IConteudoImpressao, IConteudoTexto
    {
        public CupomSettings Settings { get; private set; }
        public int Largura { get; private set; }
        private StringBuilder textOnly = new StringBuilder();
        public bool QuebrarLinha { get; set; } = true;

        public ConteudoImpressaoTexto()
        {
            textOnly = new StringBuilder();
        }

        public void Inicializar(CupomSettings settings)
        {
            this.Settings = settings;
            this.Largura = this.Settings.Largura;
        }

        /// <summary>
        /// Integer arithmetic truncates the result. For example, Largura 80 gives 3360 / 74 = 45
        /// columns.
        /// </summary>
        private int ConverterMilimetrosEmColunas()
        {
            // 42 colunas para cada 74mm
            return Convert.ToInt32(this.Largura * 42 / 74);
        }

        /// <summary>
        /// Splits content on its own line breaks, cuts each line into fixed-width chunks and pads
        /// each chunk to the text width unless centering. The price goes only on the first
        /// non-empty line. Example: 45 columns and price "12,50" leave 38 text columns. A
        /// 50-character line becomes 38 + 12 characters, and the first chunk ends with the price
        /// padded left to 7, giving 45.
        /// </summary>
        private string WrapString(string content, string price = "", bool centralizar = false)
        {
            var total = "";
            // Calcula largura desejada para o conteúdo (descontando preço se houver)
            int colunasMax = ConverterMilimetrosEmColunas();
            // Prices normally get a 7-column slot. Only a longer text containing "TROCO" widens
            // the slot to its own length, so the label is never cut.
            int larguraPreco = (price.Length > 7 && price.Contains("TROCO")) ? price.Length : 7;
            
            // Se houver preço, espaço reservado para ele na direita reduz a largura do texto
            if (!string.IsNullOrEmpty(price))
            {
                colunasMax -= larguraPreco;
            }

            // Split pelas quebras originais do texto
            var linhasOriginais = content.Split(new[] { "\r\n", Environment.NewLine }, StringSplitOptions.None);

            foreach (var linha in linhasOriginais)
            {
                // Empty lines, including those from consecutive breaks, are kept as blank lines
                // rather than dropped.
                if (string.IsNullOrEmpty(linha))
                {
                    total += Environment.NewLine;
                     continue;
                }

                // Divide a linha atual em chunks de tamanho colunasMax
                var subLinhas = new List<string>();
                int larguraTexto = colunasMax;
                // A non-positive width would make the step zero and loop forever, so the whole
                // line is then taken as one chunk.
                int tamanhoBloco = larguraTexto > 0 ? larguraTexto : linha.Length;
                
                for (int i = 0; i < linha.Length; i += tamanhoBloco)
                {
                    int len = Math.Min(tamanhoBloco, linha.Length - i);
                    string chunk = linha.Substring(i, len);
                    subLinhas.Add(chunk);
                }

                // Processa os chunks gerados
                for(int i=0; i<subLinhas.Count; i++)
                {
                    string curLine = subLinhas[i];
                     
                     if (!centralizar)
                     {
                         curLine = curLine.PadRight(larguraTexto, ' ');
                     }

                     subLinhas[i] = curLine;
                }

                // Aplica o preço na primeira linha se existir
                if (subLinhas.Count > 0 && !string.IsNullOrEmpty(price))
                {
                    subLinhas[0] = subLinhas[0] + price.PadLeft(larguraPreco, ' ');
                    // Clearing the price keeps later lines of the same content from repeating it.
                    price = ""; // Consumido
                }

                // Adiciona ao total com centralização se necessário
                foreach (var subLinha in subLinhas)
                {
                    string txt = subLinha;
                    if (centralizar)
                    {
                        int calcMetade = Convert.ToInt32(larguraTexto / 2);
                        int calcTextoMetade = Convert.ToInt32(txt.Length / 2);
                        // The value is the total width passed to PadLeft, not a count of spaces.
                        // For example, with larguraTexto=45 and a 10-character text, it is 22-5+10 = 27,
                        // which gives 17 leading spaces.
                        int paddingLeft = calcMetade - calcTextoMetade + txt.Length;
                        
                        txt = txt.PadLeft(paddingLeft, ' ');
                    }

                    total += txt + Environment.NewLine;
                }
            }

            return total;
        }

        public void AddItemInternal(TextoImpressao impressao)
        {
            // An item holding exactly a line break is appended untouched, so it yields one blank
            // line instead of a padded one.
            if (impressao.Texto == "\r\n")
            {
                 textOnly.Append(impressao.Texto);
                 return;
            }
            
            if (this.QuebrarLinha)
            {
                bool centralizar = impressao.Alinhamento == StringAlignment.Center;
                var resultadoTxt = this.WrapString(impressao.Texto, "", centralizar);
                textOnly.Append(resultadoTxt);
            }
            else
            {
                // Without wrapping, the text is appended as is, with no trailing line break.
                textOnly.Append(impressao.Texto);
            }
        }

        public void AddItem(TextoImpressao impressao)
        {
            AddItemInternal(impressao);
        }

        /// <summary>
        /// Settings must already be set by Inicializar, because each item reads the printer type.
        /// On 80mm printers the first text starts the description, non-empty middle texts are
        /// appended in parentheses, and the last text is the price. Otherwise only the first two
        /// texts are used, as description and price. A single-item list appends nothing in either
        /// mode.
        /// </summary>
        public void AddItems(IList<TextoImpressao> impressoes)
        {
            string accumulator = "";
            int index = 0;
            int quantidade = impressoes.Count;
            
            foreach(var item in impressoes)
            {
                index++;
                var format = new StringFormat { Alignment = item.Alinhamento };
                
                if (Settings.ImpressaoLocal.IsImpressora80mm)
                {
                    if (index == 1)
                    {
                        accumulator = item.Texto;
                    }
                    else if (index == quantidade)
                    {
                        var resultado = WrapString(accumulator, item.Texto);
                        textOnly.Append(resultado);
                        accumulator = "";
                    }
                    else
                    {
                         if (!string.IsNullOrEmpty(item.Texto))
                         {
                            accumulator += " (" + item.Texto + ")";
                         }
                    }
                }
                else
                {
                    if (index == 1) accumulator = item.Texto;
                    else if (index == 2) 
                    {
                        var resultado = WrapString(accumulator, item.Texto);
                        textOnly.Append(resultado);
                        accumulator = "";
                    }
                }
            }
        }
        
        public void AddLinhaPontilhada()
        {
            var txtPontilhado = "-";
            // PadRight fills the line to the full column count. With one column or fewer, the line
            // stays a single dash.
            txtPontilhado = txtPontilhado.PadRight(ConverterMilimetrosEmColunas(), '-');
            textOnly.Append(txtPontilhado + Environment.NewLine);
        }

        public void AddLogo()
        {
        }

        public void AddImagem(ImagemImpressao img)
        {
        }

        public void AddQrCode(QrCodeImpressao qr)
        {
        }
        
        public override string ToString()
        {
            return textOnly.ToString();
        }
    }

    /// <summary>
    /// Lets callers switch off wrapping without knowing the concrete content type.
    /// </summary>
    public interface IConteudoTexto
    {
        bool QuebrarLinha { get; set; }
    }
}
