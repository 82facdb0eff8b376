/*
 * Names an order item by its code; ValidarSaldo defaults to true unless a caller clears it.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels
{
    public class LancarResgateItemParam
    {
        public int CodigoItemPedido { get; set; }
        public bool ValidarSaldo { get; set; } = true;
    }
}
