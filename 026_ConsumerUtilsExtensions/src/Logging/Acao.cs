namespace Consumer.Utils.Extensions.Logging
{
    /// <summary>
    /// Ações que os serviços registram no log junto com o erro.
    /// </summary>
    public static class Acao
    {
        public const string Salvar = "Salvar";
    }
}
