namespace Consumer.ServiceAbstractions.RepositoriesCmd.ConsolidadoCmd
{
    /// <summary>
    /// Informações para calcular os pedidos Consolidados
    /// </summary>
    public class InfoPedidoConsolidado
    {
        /// <summary>
        /// Quantidade de pedidos
        /// </summary>
        public int? QuantidadePedido { get; set; }

        /// <summary>
        /// Valor do Ticket Médio
        /// </summary>
        public decimal? ValorTicketMedio { get; set; }

        /// <summary>
        /// Média de dias entre os pedidos.
        /// </summary>
        public int? MediaDiasEntrePedido { get; set; }
    }
}
