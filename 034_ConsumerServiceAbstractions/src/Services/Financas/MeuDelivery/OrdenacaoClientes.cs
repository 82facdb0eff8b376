namespace Consumer.ServiceAbstractions.Services.Financas.MeuDelivery
{
    /// <summary>
    /// PorQuantidade is 0, so it is the enum default.
    /// </summary>
    public enum OrdenacaoClientes
    {
        /// <summary>
        /// Ordem padrão: Número de Pedidos durante o período filtrado
        /// </summary> 
        PorQuantidade,

        /// <summary>
        /// Ordem: Valor total comprado / Número total de pedidos
        /// </summary> 
        PorTicketMedio
    }
}
