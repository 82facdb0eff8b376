namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    /// <summary>
    /// Base da estrutura de erro do iFood
    /// </summary>
    public class ErrorHandshakePlatformDTO
    {
        /// <summary>
        /// Código do erro
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Mensagem do erro
        /// </summary>
        public string Message { get; set; }
    }
}
