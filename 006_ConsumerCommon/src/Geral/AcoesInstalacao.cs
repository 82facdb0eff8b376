namespace Consumer.Common.Geral
{
    /// <summary>
    /// Ação a executar sobre um tipo de instalação.
    /// </summary>
    public enum AcoesInstalacao
    {
        Nenhuma = 0
    }
}
