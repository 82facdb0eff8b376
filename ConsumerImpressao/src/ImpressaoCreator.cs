/*
 * Builds a TextoImpressao print item from a text; alignment defaults to Near and font style to
 * Regular when the caller omits them.
 */
using System.Drawing;
using Consumer.Impressao.Itens;

namespace Consumer.Impressao
{
    public static class ImpressaoCreator
    {
        public static TextoImpressao CriarTexto(string texto, StringAlignment alinhamento = StringAlignment.Near, EstilosFonte estilo = EstilosFonte.Regular)
        {
            return new TextoImpressao { Texto = texto, Alinhamento = alinhamento, Estilo = estilo };
        }
    }
}
