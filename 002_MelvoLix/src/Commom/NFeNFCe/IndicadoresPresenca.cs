namespace MelvoLix.Commom.NFeNFCe
{
    using System.ComponentModel;

    /// <summary>
    /// ID: B25
    /// Descrição: Indicador de presença do comprador no estabelecimento comercial no momento da operação. 
    /// Ocorrência: 1-1 
    /// Tipo Conteúdo: N 
    /// Tamanho: 1 N
    /// </summary>
    public enum IndicadoresPresenca : byte
    {
        /// <summary>
        /// 0=Não se aplica (por exemplo, Nota Fiscal complementar ou de ajuste)
        /// </summary>
        [Description("0=Não se aplica (por exemplo, Nota Fiscal complementar ou de ajuste)")]
        NaoSeAplica = 0,

        /// <summary>
        /// 1=Operação presencial
        /// </summary>
        [Description("1=Operação presencial")]
        OperacaoPresencial = 1,

        /// <summary>
        /// 2=Operação não presencial, pela Internet
        /// </summary>
        [Description("2=Operação não presencial, pela Internet")]
        OperacaoNaoPresencialInterenet = 2,

        /// <summary>
        /// 3=Operação não presencial, Teleatendimento
        /// </summary>
        [Description("3=Operação não presencial, Teleatendimento")]
        OperacaoNaoPresencialTeleAtendimento = 3,

        /// <summary>
        /// 4=NFC-e em operação com entrega a domicílio
        /// </summary>
        [Description("4=NFC-e em operação com entrega a domicílio")]
        NFCeOperacaoEntregaDomicilio = 4,

        /// <summary>
        /// 5=Operação presencial, fora do estabelecimento
        /// </summary>
        [Description("5=Operação presencial, fora do estabelecimento")]
        OperacaoPresencialForaEstabelecimento = 5,

        /// <summary>
        /// 9=Operação não presencial, outros
        /// </summary>
        [Description("9=Operação não presencial, outros")]
        OperacaoNaoPresencialOutros = 9,

        [Description("1=Operação presencial")]
        Presencial = OperacaoPresencial,

        [Description("4=NFC-e em operação com entrega a domicílio")]
        OperadoDomicilio = NFCeOperacaoEntregaDomicilio,
    }
}
