/*
 * Outcomes of checking a delivery fee, numbered from NaoEncontrado (0) to ValorDivergente (4).
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels
{
    public enum ResultadosVerificacaoTaxaEntrega
    {
        NaoEncontrado = 0, Igual = 1, Diferente = 2
        , OrigemNula = 3, ValorDivergente = 4
    }
}
