namespace Consumer.Common.Versoes
{
    /// <summary>
    /// Plano da versão em uso; quem a monta é o aplicativo hospedeiro, a partir da licença.
    /// </summary>
    public interface IVersaoConsumer
    {
        TipoVersaoEnum TipoVersao { get; }

        /// <summary>
        /// Libera o MeldaNia sem o limite de pedidos grátis.
        /// </summary>
        bool AtivarMeldaNia { get; }
    }

    public enum TipoVersaoEnum
    {
        Premium,
        Assinatura
    }
}
