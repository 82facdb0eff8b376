/*
 * Result of a stock exit: no entry generated (0), or exit recorded (1).
 */
namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public enum ResultadosSaida
    {
        NaoGerouLancamento = 0, Saida
    }
}
