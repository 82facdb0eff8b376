/*
 * Fiscal enums for issuing NF-e and NFC-e documents: schema versions, document models, recipient
 * document types, tax regimes, environments, emission types, payment integration, card brand and
 * note actions. Many members are aliases that share another member's value. Several aliases repeat
 * that member's Description, so either name yields the same label.
 */
using System.ComponentModel;

namespace CALVONO.Common.Fiscal
{
    /***********************
        NFC-e
    ************************/
    public enum VersoesSchemaNFCe
    {
        /// <summary>
        /// Zero means no schema version. The pl_ versions then count up from 1 in declaration
        /// order, ending with pl_009 at 12.
        /// </summary>
        Nenhum = 0,
        pl_007a = 1,
        pl_008a = 2,
        pl_008b = 3,
        pl_008c = 4,
        pl_008d = 5,
        pl_008e = 6,
        pl_008f = 7,
        pl_008g = 8,
        pl_008h = 9,
        pl_008i = 10,
        pl_008i1 = 11,
        pl_009 = 12
    }

    /***********************
        NF
    ************************/
    public enum ModelosDocFiscal : short
    {
        /// <summary>
        /// These values are 55 and 65, while ModelosDocumentoFiscal numbers the models from 0, so
        /// the two enums cannot be cast into each other.
        /// </summary>
        [Description("NF-e emitida em substituição ao modelo 1 ou 1A")]
        NFe = 55,

        [Description("NFC-e, utilizada nas operações de venda no varejo")]
        NFCe = 65,
    }

    public enum TiposDocumentoDestinatario : short
    {
        /// <summary>
        /// Five aliases share Nenhum's value 0: NaoInformado, Nenhum_2, CPFNaoInformado,
        /// Desconhecido and INDEFINIDO.
        /// </summary>
        Nenhum = 0,
        Cpf = 1,
        Cnpj = 2,
        IdentificacaoEstrangeira = 3,
        /// <summary>
        /// Members that differ only in case are separate names with the same value. For a value
        /// with several names, ToString or Enum.GetName may return any one of them, so do not
        /// compare the name text.
        /// </summary>
        cpf = Cpf,
        CPF = Cpf,
        cnpj = Cnpj,
        CNPJ = Cnpj,
        Estrangeiro = IdentificacaoEstrangeira,
        NaoInformado = Nenhum,
        Nenhum_2 = Nenhum,
        CPFNaoInformado = Nenhum,
        Desconhecido = Nenhum,
        INDEFINIDO = Nenhum,
        IdEstrangeiro = IdentificacaoEstrangeira,
        Internacional = IdentificacaoEstrangeira
    }

    /// <summary>
    /// There is no zero member, so default(RegimesTributarios) is not a named regime.
    /// </summary>
    public enum RegimesTributarios : short
    {
        SimplesNacional = 1,
        SimplesNacionalExcessoSublimiteReceitaBruta = 2,
        RegimeNormal = 3,
        Mei = 4,
        simplesnacional = SimplesNacional,
        simplesnacional_excessodesublimite = SimplesNacionalExcessoSublimiteReceitaBruta,
        SimplesNacionalEExcessoDeSublimite = SimplesNacionalExcessoSublimiteReceitaBruta,
        normal = RegimeNormal,
        MEI = Mei,
        /// <summary>
        /// LUCROREAL shares the value 3 with RegimeNormal and normal.
        /// </summary>
        LUCROREAL = RegimeNormal
    }

    /// <summary>
    /// A zero-based index of document kinds, not the fiscal model number.
    /// </summary>
    public enum ModelosDocumentoFiscal : short
    {
        [Description("NF-e")]
        NFe = 0,

        [Description("NFC-e")]
        NFCe = 1,

        [Description("CF-e S@T")]
        CFeSAT = 2,

        [Description("MF-e S@T")]
        MFeSAT = 3,

        [Description("CF-e")]
        CFe = 4,

        [Description("CFC-e")]
        CFCe = 5,

        /// <summary>
        /// Cancellation of a CF-e S@T; counts as SAT in VerificarSat.
        /// </summary>
        CFeSatCancelamento = 6,

        /// <summary>
        /// CFeSat differs from CFeSAT only in case and has no Description of its own.
        /// </summary>
        CFeSat = CFeSAT,
        [Description("NF-e")]
        NFE = NFe,
        [Description("NF-e")]
        NotaFiscalEletronica = NFe,
        [Description("NF-e")]
        NFeNFCe = NFe,
        [Description("NFC-e")]
        NFCE = NFCe,
        [Description("NFC-e")]
        Nfce = NFCe,
        [Description("NFC-e")]
        NotaFiscalEletronicaConsumidor = NFCe,
        [Description("CF-e S@T")]
        SAT = CFeSAT,
        [Description("CF-e S@T")]
        Sat = CFeSAT,
        [Description("CF-e S@T")]
        SatCFe = CFeSAT,
        [Description("MF-e S@T")]
        MFe = MFeSAT,
        [Description("MF-e S@T")]
        SatHibrido = MFeSAT
    }

    /// <summary>
    /// Stored as a byte. NaoDefinido is an alias of Desenvolvimento (0), so an unset value reads as
    /// development or testing.
    /// </summary>
    public enum TiposAmbiente : byte
    {
        [Description("Desenvolvimento/Testes")]
        Desenvolvimento = 0,

        [Description("Produção")]
        Producao = 1,

        [Description("Homologação")]
        Homologacao = 2,

        [Description("Produção restrita")]
        ProducaoRestrita = 3,

        [Description("Produção (treinamento)")]
        ProducaoTreinamento = 4,

        [Description("Desenvolvimento/Testes")]
        NaoDefinido = Desenvolvimento
    }

    /// <summary>
    /// Only 1 and 9 are defined, so any other integer cast to this enum has no name.
    /// </summary>
    public enum TiposEmissaoNF : short
    {
        [Description("Emissão normal")]
        Normal = 1,

        [Description("Contingência off-line")]
        ContingenciaOffline = 9,
    }

    public enum TiposIntegracaoPagamentoNF : short
    {
        [Description("Pagamento integrado com o sistema de automação da empresa (Ex.: equipamento TEF, Comércio Eletrônico)")]
        Integrado = 1,

        [Description("Pagamento não integrado com o sistema de automação da empresa (Ex.: equipamento POS)")]
        NaoIntegrado = 2
    }

    /// <summary>
    /// tpIntegra of a payment, under the names the note generator uses.
    /// </summary>
    public enum TpIntegraPagamento : short
    {
        /// <summary>
        /// The values are copied from TiposIntegracaoPagamentoNF, so Integrado is 1 and
        /// PagamentoLoja is 2, the non-integrated case.
        /// </summary>
        Integrado = TiposIntegracaoPagamentoNF.Integrado,
        PagamentoLoja = TiposIntegracaoPagamentoNF.NaoIntegrado
    }

    /// <summary>
    /// Outros (99) is the only brand listed.
    /// </summary>
    public enum BandeirasOperadora : short
    {
        [Description("Outros")]
        Outros = 99,
    }

    /// <summary>
    /// Each Description holds a short upper-case code. The *Nota and ResolverCupom members are
    /// aliases, so EmitirNota equals Enviar, which is 0.
    /// </summary>
    public enum AcoesNF
    {
        [Description("ENV")]
        Enviar = 0,

        [Description("CON")]
        Consultar = 1,

        [Description("IMP")]
        Imprimir = 2,

        [Description("CAN")]
        Cancelar = 3,

        [Description("RES")]
        Resolver = 4,

        [Description("REENV")]
        Reenviar = 5,

        [Description("ENV")]
        EmitirNota = Enviar,
        [Description("CAN")]
        CancelarNota = Cancelar,
        [Description("REENV")]
        ReenviarNota = Reenviar,
        [Description("RES")]
        ResolverNota = Resolver,
        [Description("RES")]
        ResolverCupom = Resolver
    }
}
