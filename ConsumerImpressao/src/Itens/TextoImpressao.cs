/*
 * Print item: one text plus the alignment and font style to print it with.
 */
using System.Drawing;

namespace Consumer.Impressao.Itens
{
    public class TextoImpressao
    {
        public string Texto { get; set; }
        public StringAlignment Alinhamento { get; set; }
        public EstilosFonte Estilo { get; set; }
    }
}
