// Stand-in for the TecnoSpeed NFeX / NFeDataSetX COM classes (Windows only, can't be had).
using TecnoSpeedInterop;

namespace NFeX
{
    public enum LayoutConv
    {
        lkTx2
    }

    /// <summary>
    /// Each method throws NotSupportedException, where the TecnoSpeed component converts, sends and
    /// cancels notes and shows, prints or exports the DANFE.
    /// </summary>
    public class spdNFeX : spdComponenteX
    {
        public bool AnexarDanfePDF { get; set; }
        public string IdCSRT { get; set; }
        public string CSRT { get; set; }

        public string ConverterLoteParaXML(string aLote, LayoutConv aLayoutConv, string aVersaoEsquema) => throw SemComponente();
        public string EnviarNF(string aNumLote, string aXmlNota, bool aCompactado) => throw SemComponente();
        public string CancelarNFeEvento(string aChave, string aNumProtocolo, string aJustificativa, string aDataHoraEvento, int aSequenciaEvento, string aFusoHorario) => throw SemComponente();
        public void VisualizarDanfe(string aNumLote, string aLoteNotas, string aArquivoModelo) => throw SemComponente();
        public void ImprimirDanfe(string aNumLote, string aLoteNotas, string aArquivoModelo, string aImpressora) => throw SemComponente();
        public void ExportarDanfe(string aNumLote, string aLoteNotas, string aArquivoModelo, int aFormato, string aExportarParaArquivo) => throw SemComponente();
    }
}

namespace NFeDataSetX
{
    public class spdNFeDataSetX
    {
    }
}
