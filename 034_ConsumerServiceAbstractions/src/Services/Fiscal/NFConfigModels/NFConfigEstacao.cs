/*
 * Per-station settings for fiscal documents: printers, certificate, XML and logo folders, printing
 * options, margins, copies and certificate expiry. Every value is a string, even flags, numbers
 * and dates, so readers must parse them, and each Description attribute supplies a readable label.
 */
using System.ComponentModel;

namespace Consumer.ServiceAbstractions.Services.Fiscal.NFConfigModels
{
    public class NFConfigEstacao
    {
        [Description("Impressora do cupom fiscal")]
        public string ImpressoraCupom { get; set; }

        [Description("Certificado para emissão fiscal")]
        public string Certificado { get; set; }

        [Description("Impressora nfe")]
        public string ImpressoraNFe { get; set; }

        [Description("Diretório XML Destinatário NFCe")]
        public string DiretorioXmlDestinatarioNFCe { get; set; }

        [Description("Diretório XML Destinatário NFe")]
        public string DiretorioXmlDestinatarioNFe { get; set; }

        /// <summary>
        /// A flag stored as a string; the accepted spellings for on and off are not defined here.
        /// </summary>
        [Description("Impressão automática NFCe")]
        public string ImpressaoAutomaticaNFCe { get; set; }

        [Description("Exibir Detalhes/Itens NFCe")]
        public string ExibirDetalhesNFCe { get; set; }

        [Description("Modelo de Impressão NFCe")]
        public string ModeloImpressaoNFCe { get; set; }

        /// <summary>
        /// Margins are strings with no unit or numeric check, so "10" and "abc" are both accepted.
        /// </summary>
        [Description("Margem Topo NFCe")]
        public string MargemTopoNFCe { get; set; }

        [Description("Margem Esquerda NFCe")]
        public string MargemEsquerdaNFCe { get; set; }

        [Description("Exibir Desconto e Acréscimo do item NFCe")]
        public string ExibirDescAcresItemNFCe { get; set; }

        [Description("Exibir QrCode na Lateral NFCe")]
        public string ExibirQrCodeLateralNFCe { get; set; }

        [Description("Diretório Logo NFCe")]
        public string DiretorioLogoNFCe { get; set; }

        [Description("Diretório Logo NFe")]
        public string DiretorioLogoNFe { get; set; }

        /// <summary>
        /// The copy count is text; a caller must parse it and handle empty or non-numeric input.
        /// </summary>
        [Description("Quantidade de cópias NFCe")]
        public string QtdeCopiasNFCe { get; set; }

        /// <summary>
        /// The expiry date is text with no fixed format here, so comparing dates needs parsing
        /// first.
        /// </summary>
        [Description("Data vencimento certificado para emissão fiscal")]
        public string DataVencimentoCertificado { get; set; }

        /// <summary>
        /// Shared folders sit next to the per-station destination folders above, and both kinds can
        /// be set independently.
        /// </summary>
        [Description("Diretório Compartilhado XML NFCe")]
        public string DirXmlNFCeCompartilhado { get; set; }

        [Description("Diretório Compartilhado XML NFe")]
        public string DirXmlNFeCompartilhado { get; set; }

        /// <summary>
        /// A free string; its content format is not set in this class.
        /// </summary>
        [Description("Recursos HTTP Libs")]
        public string RecursosHttpLibs { get; set; }
    }
}
