namespace CALVONO.Common.Services.Base
{
    /// <summary>
    /// Dados complementares que o chamador repassa ao serviço; cada implementação traz os seus.
    /// </summary>
    public interface IDadosComplementaresParam
    {
    }
}
