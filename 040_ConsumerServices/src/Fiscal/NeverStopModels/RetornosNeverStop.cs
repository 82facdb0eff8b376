/*
 * Return codes with three values: none (0), restart (1) and error (2).
 */
namespace Consumer.Services.Fiscal.NeverStopModels
{
    public enum RetornosNeverStop
    {
        Nenhum = 0,
        Reiniciar = 1,
        Erro = 2
    }
}
