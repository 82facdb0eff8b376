/*
 * Checks four helpers: a numbered list, a fixed-length text file writer, the filter operators
 * offered per column type, and WhatsApp text formatting.
 */
using Consumer.Abstractions.Data;
using Consumer.Common.Filters.Lists;
using Consumer.Common.Formatting;
using Consumer.Common.Misc.Sequences;
using Consumer.Common.TextFiles;
using System.IO;
using System.Linq;
using Xunit;

namespace Consumer.Tests.ConsumerCommon
{
    public class ConsumerCommonJobsTests
    {
        [Fact]
        public void SequenceListNumbersPastTheHighestAndNeverRefillsGaps()
        {
            var lista = new SequenceList32<string>();
            lista.Load(new[] { "pizza", "suco", "bolo" });
            lista.Remove(2);
            var removido = lista.Find(3);
            lista.MarkAsRemoved(3);

            // The loaded items got 1, 2 and 3. After removing 2 and marking 3, Add still gives 4,
            // past the highest number so far, and 2 is not reused.
            Assert.Equal(4, lista.Add("água"));
            Assert.Null(lista.Find(2));
            Assert.True(removido.Removed);
            // Count is 3 (pizza, the marked bolo and água): Remove drops item 2, while
            // MarkAsRemoved leaves item 3 in the list, flagged.
            Assert.Equal(3, lista.Count);
        }

        [Fact]
        public void FixedLengthFileLinesOfTheWrongSizeAreRefused()
        {
            var caminho = Path.GetTempFileName();
            var gerador = new GeradorArquivo(caminho);

            Assert.True(gerador.EscreverLinha("A1", 2).Success);
            // A line whose length differs from the one given is not written and returns a failed
            // result. The call with no length given is written.
            var errado = gerador.EscreverLinha("B123", 2);
            Assert.True(gerador.EscreverLinha("C3").Success);

            Assert.False(errado.Success);
            Assert.StartsWith("O tamanho atual da linha (4) não corresponde com o esperado (2)", errado.ErrorMessage);
            Assert.Equal(new[] { "A1", "C3" }, File.ReadAllLines(caminho));
            File.Delete(caminho);
        }

        [Fact]
        public void FilterOperatorsOfferedByColumnTypeShowTheirSymbols()
        {
            var lista = new DisplayFilterOperatorList();

            Assert.Equal(new[] { "=", "<>", "..." }, lista.List(ColumnDataTypes.Text).Select(o => o.Text).ToArray());
            // Text columns offer three operators and Int32 columns offer six, in this order.
            Assert.Equal(new[] { "=", "<>", "<", "<=", ">", ">=" }, lista.List(ColumnDataTypes.Int32).Select(o => o.Text).ToArray());
        }

        [Fact]
        public void WhatsAppMarkupBecomesHtmlAndNumbersBecomeContacts()
        {
            var formatting = new WhatsAppFormatting();

            // Bold and italic markers become b and i tags, but an asterisk followed by a space
            // stays as text. Contacts gain the 55 prefix and the @c.us suffix, and
            // RemoveContactSuffix strips only the suffix.
            Assert.Equal("<b>Pedido 12</b> <i>pronto</i> * nada*", formatting.ToHtml(formatting.ToBold("Pedido 12") + " " + formatting.ToItalic("pronto") + " * nada*"));
            Assert.Equal("5548999990000@c.us", formatting.ToContact("48999990000"));
            Assert.Equal("5548999990000", formatting.RemoveContactSuffix("5548999990000@c.us"));
        }
    }
}
