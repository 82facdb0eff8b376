namespace CALVONO.Common
{
    /// <summary>
    /// Opção sim/não gravada como número (1/0) nas configurações.
    /// </summary>
    public enum SimNao : short
    {
        Nao = 0,
        Sim = 1
    }
}
