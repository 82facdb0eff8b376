namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    /// <summary>
    /// Aplicar is 0 and so is the default.
    /// </summary>
    public enum OpcoesDesconto
    {
        Aplicar = 0, Remover = 1,

        // Nomes que os callers usam.
        Conceder = Aplicar, Valor = Aplicar, EstornoValor = Remover
    }
}
