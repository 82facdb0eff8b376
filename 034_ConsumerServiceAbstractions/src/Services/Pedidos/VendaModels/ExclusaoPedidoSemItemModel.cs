/*
 * Decides whether an order without items can be removed, based on two flags.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
    public class ExclusaoPedidoSemItemModel
    {
        /// <summary>
        /// True only when the order has no items and needs no payment confirmation; both flags
        /// start true, so a new instance does not allow removal.
        /// </summary>
        public bool PermiteExcluir
        {
            get
            {
                bool retorno = false;
                if (!this.PossuiItens && !this.RequerConfirmacaoPagamento)
                    retorno = true;
               
                return retorno;
            }
        }
        public bool PossuiItens { get; set; } = true;
        public bool RequerConfirmacaoPagamento { get; set; } = true;
    }
}
