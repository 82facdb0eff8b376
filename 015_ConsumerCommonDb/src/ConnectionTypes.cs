namespace Consumer.Common.Db
{
    /// <summary>
    /// Tipo de conexão pedida em IDbConnectionOptions; nenhum chamador no repositório usa um valor.
    /// </summary>
    public enum ConnectionTypes
    {
    }
}
