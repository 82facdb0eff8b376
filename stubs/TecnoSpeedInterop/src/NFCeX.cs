// Stand-in for the TecnoSpeed NFCeX / NFCeDataSetX COM classes (Windows only, can't be had).
using TecnoSpeedInterop;

namespace NFCeX
{
    /// <summary>
    /// Each method here throws NotSupportedException, where the TecnoSpeed component converts TX2
    /// lots, cancels notes and shows, prints or exports the DANFCE. The properties only store
    /// values.
    /// </summary>
    public class spdNFCeX : spdComponenteX
    {
        public bool AnexarDAMFCEPDF { get; set; }
        public string ModeloDanfce { get; set; }
        public int QtdeCopias { get; set; }
        public bool ExibirDetalhamento { get; set; }
        public bool ExibirAcrescimoEDesconto { get; set; }
        public string TokenNFCe { get; set; }
        public string IdTokenNFCe { get; set; }
        public string ParamsAvancados { get; set; }

        /// <summary>aLayoutConv is NFCeX.LayoutConv in the real component.</summary>
        public string ConverterLoteParaXml(string ArquivoLoteTxt, object aLayoutConv, string aVersaoEsquema) => throw SemComponente();
        public string CancelarNF(string aNotaID, string aNumProtocolo, string aJustificativa, string aDataHoraEvento, int aSequenciaEvento, string aFusoHorario, string aIdLote) => throw SemComponente();
        public string GerarXMLEnvioDestinatario(string aIdNFCe, string aLogEnvLote, string aLogConsReciboOuChave, string aSalvarComo) => throw SemComponente();
        public void VisualizarDanfce(string aNumLote, string aLoteNotas, string aArquivoModelo) => throw SemComponente();
        public void ImprimirDanfce(string aNumLote, string aLoteNotas, string aArquivoModelo, string aImpressora) => throw SemComponente();
        public void ExportarDanfce(string aNumLote, string aLoteNotas, string aArquivoModelo, int aFormato, string aExportarParaArquivo) => throw SemComponente();
    }
}

namespace NFCeDataSetX
{
    public class spdNFCeDataSetX
    {
    }
}
