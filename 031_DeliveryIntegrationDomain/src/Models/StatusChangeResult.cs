/*
 * Ok() sets only Success, leaving StatusCode and ErrorCode null and both flags false. Falha fills
 * every field and sets Success to false.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class StatusChangeResult
    {
        public bool Success { get; set; }
        public int? StatusCode { get; set; }
        public string ErrorCode { get; set; }
        public string Message { get; set; }
        public bool ErroPermanente { get; set; }
        public bool AceitaIntegracao { get; set; }

        public static StatusChangeResult Ok()
        {
            return new StatusChangeResult { Success = true };
        }

        /// <summary>
        /// aceitaIntegracao is optional and false when omitted, so Falha(500, code, msg, false)
        /// leaves AceitaIntegracao false.
        /// </summary>
        public static StatusChangeResult Falha(int? statusCode, string errorCode, string message, bool erroPermanente, bool aceitaIntegracao = false)
        {
            return new StatusChangeResult { Success = false, StatusCode = statusCode, ErrorCode = errorCode, Message = message, ErroPermanente = erroPermanente, AceitaIntegracao = aceitaIntegracao };
        }
    }
}
