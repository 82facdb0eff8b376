/*
 * Slim fiscal settings returned by ObterConfigNFCe, with the CSC id and token and shortcuts
 * telling which fiscal document model is in use.
 */
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Config
{
    public class ConfigNFCeViewModel : IConfigNF
    {
        public bool Ativo { get; set; }
        public bool NFeAtivo { get; set; }
        public CALVONO.Common.Fiscal.ModelosDocumentoFiscal? ModeloDocumentoFiscal { get; set; }
        public string UF { get; set; }
        public string FormaCalcIcmsDeson { get; set; }
        public string InformacaoComplementarNF { get; set; }
        public bool EmiteNFViaComponente { get; set; }
        public string CscId { get; set; }
        public string CscToken { get; set; }
        /// <summary>
        /// Each Is shortcut compares the nullable model; when ModeloDocumentoFiscal is null, all
        /// four are false.
        /// </summary>
        public bool IsNFe => ModeloDocumentoFiscal == CALVONO.Common.Fiscal.ModelosDocumentoFiscal.NFe;
        public bool IsNFCe => ModeloDocumentoFiscal == CALVONO.Common.Fiscal.ModelosDocumentoFiscal.NFCe;
        public bool IsCFeSAT => ModeloDocumentoFiscal == CALVONO.Common.Fiscal.ModelosDocumentoFiscal.SAT;
        public bool IsMFeSAT => ModeloDocumentoFiscal == CALVONO.Common.Fiscal.ModelosDocumentoFiscal.MFe;
    }
}
