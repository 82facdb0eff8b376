namespace Consumer.ServiceAbstractions.Services.Crm.StatusCampanha
{
    /// <summary>
    /// Short-based status values. Finalizada marks removal as a status.
    /// </summary>
    public enum CampanhaStatus : short
    {
        Ativa = 1,
        Aberta = 2,
        Concluida = 3,
        Finalizada = 4,
    }
}
