namespace Consumer.ServiceAbstractions.Services.Financas.MeuDelivery
{
    /// <summary>
    /// PorQuantidade is 0 and is the default. Reordering the members changes their numbers.
    /// </summary>
    public enum OrdenacaoProdutos
    {
        /// <summary>
        /// Ordem padrão: Quantidades de itens comprado
        /// </summary> 
        PorQuantidade,

        /// <summary>
        /// Ordem: Lucro acumulado durante o periodo
        /// </summary> 
        PorLucroAcumulado,

        /// <summary>
        /// Ordem: Margem de lucro sobre o item
        /// </summary> 
        PorMargem,

        MAIS_LUCRATIVOS = PorLucroAcumulado,
        MELHOR_MARGEM = PorMargem
    }
}
