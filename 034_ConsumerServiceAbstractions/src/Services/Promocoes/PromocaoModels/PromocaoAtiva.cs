/*
 * Identifies an active promotion by code, name and type, with an optional decimal value or
 * quantity.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels
{
    public class PromocaoAtiva
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public TiposPromocao TipoPromo { get; set; }
        public decimal? ValorQtdPromocional { get; set; }
    }
}
