/*
 * Four short-backed campaign types numbered 1 to 4; zero names none.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.TipoCampanha
{
    public enum TiposCampanha : short
    {
        Reativacao = 1,
        Fidelizacao = 2,
        RecuperacaoVendas = 3,
        Avaliacao = 4,
    }
}
