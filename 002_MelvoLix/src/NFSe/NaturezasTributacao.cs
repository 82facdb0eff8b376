/*
 * Tax nature codes in a byte; zero means none, so a default value reads as Nenhum.
 */
namespace MelvoLix.NFSe
{
    public enum NaturezasTributacao : byte
    {
        Nenhum = 0,

        SimplesNacional = 1,

        Fixo = 2,

        DepositoJuizo = 3,

        ExigibilidadeSuspensaDecisaoJudicial = 4,

        ExigibilidadeSuspensaProcedimentoAdministrativo = 5
    }
}
