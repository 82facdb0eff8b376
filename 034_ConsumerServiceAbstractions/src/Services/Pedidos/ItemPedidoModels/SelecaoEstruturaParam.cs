using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    /// <summary>
    /// Structure query options; by default inactive and service items are left out.
    /// </summary>
    public class SelecaoEstruturaParam : PesquisaBaseParam
    {
        /// <summary>
        /// Provê recursos que ignoram itens excluídos/cancelados em quantidade desconsideradas nas relações de valor, entre outros
        /// </summary>
        public bool ApenasAtivos { get; set; } = true;
        /// <summary>
        /// Ignora itens de serviço, quando utilizado, diferente de omissão positiva ou negativa, sem filtro
        /// </summary>
        public bool IgnorarItensServico { get; set; } = true;
    }

}
