// Stand-in for the TecnoSpeed fiscal COM components (NFeX / NFCeX), a Windows program that can't be had.
// Settings are kept; the calls that would sign, send to the tax authority or print throw NotSupportedException.
using System;

namespace TecnoSpeedInterop
{
    public abstract class spdComponenteX
    {
        protected static Exception SemComponente() => new NotSupportedException("Componente fiscal TecnoSpeed não disponível (stand-in).");

        /// <summary>Typed in the real component with the enum of each library (NFeX.Ambiente, NFCeX.AmbienteKindNFCe).</summary>
        public dynamic Ambiente { get; set; }
        public string UF { get; set; }
        public string Versao { get; set; } = string.Empty;
        public string CNPJ { get; set; }
        public string DiretorioTemplates { get; set; }
        public string DiretorioEsquemas { get; set; }
        public string DiretorioLog { get; set; }
        public string DiretorioLogErro { get; set; }
        public string DiretorioXmlDestinatario { get; set; }
        public string DiretorioLicense { get; set; }
        public string ArquivoServidoresHom { get; set; }
        public string ArquivoServidoresProd { get; set; }
        public bool AtualizarArquivoServidores { get; set; }
        public string HttpLibs { get; set; }
        public string NomeCertificado { get; set; }
        public string LogotipoEmitente { get; set; }

        public void ConfigurarSoftwareHouse(string aCNPJSoftwareHouse, string aKey) { }
        public void SaveConfig(string aConfigFile) { }
        public string ListarCertificados(string aDelimitador) => string.Empty;

        public string StatusDoServico() => throw SemComponente();
        public string AssinarNota(string aXML) => throw SemComponente();
        public string EnviarNFSincrono(string aNumLote, string aXmlNota, bool aCompactado) => throw SemComponente();
        public string ConsultarRecibo(string aNumRecibo) => throw SemComponente();
        public string ConsultarNF(string aNotaID) => throw SemComponente();
        public string InutilizarNF(string aNotaID, string aAno, string aCNPJ, string aModelo, string aSerie, string aNFIni, string aNFFin, string aJustificativa) => throw SemComponente();
        public void EnviarNotaDestinatario(string aIdNota, string aLogEnvio, string aLogRecibo) => throw SemComponente();
    }
}
