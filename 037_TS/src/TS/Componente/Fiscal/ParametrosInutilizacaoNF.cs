namespace TS.Componente.Fiscal
{
    /// <summary>
    /// Parâmetros de inutilização de NFCe e NFe.
    /// Em caso de evolução para NFC-e e NF-e, simplesmente passar mais valores neste objeto ao invés de mudar/sobrecarregar todos os métodos e suas chamadas
    /// </summary>
    public class ParametrosInutilizacaoNF
    {
        /// <summary>
        /// The document model is passed through as a short.
        /// </summary>
        public short ModeloDocumento { get; set; }
        public int Ano { get; set; }
        public int Serie { get; set; }
        public int NotaInicial { get; set; }
        /// <summary>
        /// NotaInicial and NotaFinal mark the two ends of the number range to inutilize.
        /// </summary>
        public int NotaFinal { get; set; }
        public string Justificativa { get; set; }
    }
}
