namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// Lançada quando um Provider está marcado como desconectado (<see cref="DesconexaoProvider"/>) na configuração
    /// do Consumer. Carrega o motivo e a data da desconexão para que o operador saiba por que os pedidos
    /// pararam de entrar. Derivada de <see cref="IntegrationApiException"/> com <c>ErroPermanente = true</c>
    /// e <c>StatusCode = null</c>: é definitiva e não veio de uma chamada HTTP.
    /// </summary>
    public class IntegracaoDesconectadaException : IntegrationApiException
    {
        /// <summary>
        /// The error message is fixed in the constructor; these properties keep the raw data for
        /// callers.
        /// </summary>
        public short ProviderId { get; }
        public DesconexaoProvider Desconexao { get; }

        /// <param name="providerId">Id do provider desconectado.</param>
        /// <param name="nomeProvider">Nome legível do provider, ex.: "iFood", "Keeta".</param>
        /// <param name="desconexao">Estado de desconexão do ConsumerProvider.</param>
        public IntegracaoDesconectadaException(short providerId, string nomeProvider, DesconexaoProvider desconexao)
            : base(
                statusCode: null,
                errorCode: null,
                message: $"Integração {nomeProvider} desconectada desde {desconexao.DesconectadoEm:dd/MM/yyyy HH:mm}: {desconexao.Motivo} Refaça a autorização para voltar a receber pedidos.",
                erroPermanente: true,
                origem: nomeProvider)
        {
            // Desconexao must not be null; the base call reads DesconectadoEm and Motivo before
            // this body runs, so null throws NullReferenceException.
            ProviderId = providerId;
            Desconexao = desconexao;
        }
    }
}
