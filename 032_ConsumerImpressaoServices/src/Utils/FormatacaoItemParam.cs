namespace Consumer.Impressao.Services.Utils
{
    /// <summary>
    /// Options passed to FormatacaoImpressao for one item. ExibeComplementos defaults to true.
    /// </summary>
    public class FormatacaoItemParam
    {
        /// <summary>
        /// Separar o valor total do pai e dos complementos. 
        /// <para>Exibir apenas a quantidade e o nome dos complementos.</para>
        /// </summary>
        public bool ResumirTotal { get; set; }

        public bool ExibeObservacoes { get; set; }

        public bool ExibeComplementos { get; set; } = true;

        /// <summary>
        /// An empty margin marks a top-level item. FormatarItem then indents observations by tab1
        /// instead of tab2.
        /// </summary>
        public string Margem { get; set; }
    }
}
