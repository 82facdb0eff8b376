namespace Consumer.Common
{
    /// <summary>
    /// Tipo de instalação (build) do sistema.
    /// </summary>
    public enum TipoBuildEnum
    {
        Local = 0,
        RedeServidor = 1,
        RedeCliente = 2,
        DefaultFirebird = 3,
        DefaultFirebirdConsumer = 4,

        BuildLocalCliente = Local,
        BuildRedeServidor = RedeServidor,
        BuildRedeCliente = RedeCliente
    }
}
