/*
 * NFC-e situations use values 0 to 8 plus 999, 1000 and 8888, with aliases added at the end.
 */
namespace CALVONO.Common.Fiscal
{
    public enum SituacoesNFCe : short
    {
        /// <summary>
        /// Rejeitada is 0, so an unset value reads as rejected.
        /// </summary>
        Rejeitada = 0,
        Autorizada = 1,
        Cancelada = 2,
        Denegada = 3,
        ContingenciaOffline = 999,
        EventoRegistrado = 1000,
        Indefinida = 8888,
        Transmitida = 4,
        NaoEnviada = 5,
        Inutilizada = 6,
        Outra = 7,
        CanceladaForaPrazo = 8,
        /// <summary>
        /// Contingencia and EmitidaContingencia both equal 999, and SemRetorno equals Indefinida
        /// (8888).
        /// </summary>
        Contingencia = ContingenciaOffline,
        EmitidaContingencia = ContingenciaOffline,
        SemRetorno = Indefinida,
        Autorizado = Autorizada,
        CANCELADA = Cancelada
    }
}
