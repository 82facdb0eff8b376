/*
 * Carries four price values; the promotional price and the promotion code are nullable, so either
 * may be absent.
 */
namespace Consumer.ServiceAbstractions.Services.Produtos.CalculoPrecoModels
{
    public class PrecosItemModel
    {
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }
        public decimal? PrecoVendaPromocional { get; set; }
        public int? CodigoPromocao { get; set; }
    }
}
