namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    /// <summary>
    /// Backed by short. MeldaNia is 6 here but 5 in OrigensPedidoOnline, so the two enums cannot be
    /// cast into each other.
    /// </summary>
    public enum ProvedoresOrigem : short
    {
        Nenhum = 0,
        Ifood = 4,
        MeldaNia = 6,
        Didi = 9
    }
}
