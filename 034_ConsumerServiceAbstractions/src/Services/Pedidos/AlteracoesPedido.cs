namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    /// <summary>
    /// Explicit codes identify what changed in an order; Outros = 0 is the default.
    /// </summary>
    public enum AlteracoesPedido
    {
        Outros = 0,
        Criacao = 1,
        Fechamento = 2,
        Finalizacao = 3,
        Colaborador = 4,
        Cliente = 5,
        Itens = 6,
        ValorTotal = 7,
        Exclusao = 8,
        Status = 9,
        StatusLista = 10,

        // Nomes que os callers usam.
        StatusDelivery = Status
    }
}
