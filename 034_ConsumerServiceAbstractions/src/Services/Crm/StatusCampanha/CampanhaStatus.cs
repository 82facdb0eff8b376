/*
 * Four short-backed statuses plus two aliases. Enum.ToString on 2 or 4 may return either name for
 * that value.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.StatusCampanha
{
    public enum CampanhaStatus : short
    {
        Ativa = 1,
        Pausada = 2,
        Concluida = 3,
        Excluida = 4,

        // Nomes que os callers usam.
        Aberta = Pausada,
        Finalizada = Excluida,
    }
}
