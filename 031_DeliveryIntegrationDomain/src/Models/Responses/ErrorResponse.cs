/*
 * Deserializes an error body into ErrorResponse and maps its code to a fixed message.
 * ErrorResponse also serves as the base of response models that may carry an error.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace DeliveryIntegration.Domain.Models.Responses
{
    public class ErrorResponse
    {
        public Error error { get; set; }
    }

    public class Error
    { 
        public string code { get; set; }
        public string message { get; set; }
        public string field { get; set; }
        public List<object> details { get; set; }
    }

    public class ErrorHandler
    {
        /// <summary>
        /// Returns null in several cases: malformed JSON; a null input, where the serializer throws
        /// and the catch absorbs it; or a body with no lowercase "error" key, because default
        /// System.Text.Json matching is case-sensitive. A numeric code such as 400 instead of "400"
        /// also throws and yields null.
        /// </summary>
        public static string? GetFriendlyMessage(string jsonError)
        {
            try
            {
                var errorResponse = JsonSerializer.Deserialize<ErrorResponse>(jsonError);
                if (errorResponse?.error != null)
                {
                    return ParseError(errorResponse.error);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        private static string ParseError(Error error)
        {
            // Unknown codes fall to the last arm, so "401" gives "Ocorreu um erro. Código: 401",
            // and a null code appends nothing.
            return error.code switch
            {
                "400" => "Houve um erro nos dados enviados. Verifique as informações e tente novamente.",
                "404" => "Nenhum arquivo foi encontrado na base de dados do iFood para o período solicitado.",
                "500" => "Erro interno no servidor. Tente novamente mais tarde.",
                _ => "Ocorreu um erro. Código: " + error.code,
            };
        }
    }
}
