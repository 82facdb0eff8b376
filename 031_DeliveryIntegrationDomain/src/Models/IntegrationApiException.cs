using System;

namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// Exceção disparada quando uma chamada a um provider externo (iFood / Rappi) falha.
    ///
    /// Carrega o <see cref="StatusCode"/> e o <see cref="ErrorCode"/> retornados, separa o que é
    /// erro do cliente/permanente (4xx) do que é instabilidade transitória (5xx, timeout), e
    /// informa a <see cref="Origem"/> para que o supervisor e o log sejam autoexplicativos.
    /// </summary>
    public class IntegrationApiException : Exception
    {
        /// <summary>
        /// Null when no HTTP response exists, e.g. timeouts or local checks.
        /// </summary>
        public int? StatusCode { get; }
        public string ErrorCode { get; }
        public bool ErroPermanente { get; }
        /// <summary>
        /// Defaults to false; only set when the caller passes it explicitly.
        /// </summary>
        public bool AceitaIntegracao { get; }
        public string Origem { get; }

        public IntegrationApiException(
            int? statusCode,
            string errorCode,
            string message,
            bool erroPermanente,
            string origem = null,
            bool aceitaIntegracao = false)
            : base(message)
        {
            StatusCode = statusCode;
            ErrorCode = errorCode;
            ErroPermanente = erroPermanente;
            Origem = origem;
            AceitaIntegracao = aceitaIntegracao;
        }

        /// <summary>
        /// Regra de classificação compartilhada: 4xx (exceto 408/429) é erro do cliente e deve
        /// ser descartado sem retentar; 5xx/408/429/sem resposta são transitórios.
        /// </summary>
        public static bool EhPermanente(int? statusCode)
        {
            // Examples: 404 gives true; 408, 429, 500 and null give false, so they are retried.
            return statusCode.HasValue
                   && statusCode.Value >= 400 && statusCode.Value < 500
                   && statusCode.Value != 408 && statusCode.Value != 429;
        }
    }
}
