namespace MelvoLix.Commom.NFeNFCe
{
    using System.ComponentModel;

    /// <summary>
    /// ID: YB03
    /// Descrição: Indicador de Intermediador
    /// Ocorrência: 1-1
    /// Tipo Conteúdo: N
    /// Tamanho: 1 N
    /// </summary>
    public enum IndicadoresIntermediacao : byte
    {
        /// <summary>
        /// 0=Operação sem intermediador (em site ou plataforma própria)
        /// </summary>
        [Description("0=Operação sem intermediador (em site ou plataforma própria)")]
        SemIntermediador = 0,

        /// <summary>
        /// 1=Operação em site ou plataforma de terceiros (intermediadores/marketplace)
        /// </summary>
        [Description("1=Operação em site ou plataforma de terceiros (intermediadores/marketplace)")]
        SitePlataformaTerceiros = 1,
    }
}
