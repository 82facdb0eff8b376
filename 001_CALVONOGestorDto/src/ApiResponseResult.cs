using System;
using Consumer.CommonObjects.Responses;

#nullable enable
namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// Representa o envelope padrão que a API de licenciamento retorna.
    ///
    /// Este envelope encapsula o resultado da execução para que o cliente possa tratar
    /// sucesso/erro, exibir mensagens e extrair payloads tipados.
    /// Essa classe herda <see cref="SingleResponse{T}"/>.
    /// </summary>
    public class ApiResponseResult<T> : SingleResponse<T>
    {
        /// <summary>
        /// Only the constructor taking a status code sets this; results built from an exception or
        /// the default constructor leave it null.
        /// </summary>
        public int? HttpStatusCodeResponse { get; private set; }

        public ApiResponseResult()
        {
            
        }
        public ApiResponseResult(Exception ex) : base(ex)
        {
         
        }
        public ApiResponseResult(Exception ex, string message) : base(ex, message)
        {
           
        }
        /// <summary>
        /// This constructor calls the base default constructor, so only the status code is recorded
        /// here.
        /// </summary>
        public ApiResponseResult(int? httpStatusCodeResponse)
        {
            HttpStatusCodeResponse = httpStatusCodeResponse;
        }
        /// <summary>
        /// Mirrors the first check of ThrowExceptionWhenHasNoSuccess, which throws this stored
        /// exception before looking at Success.
        /// </summary>
        public bool HasException => Exception != null;
    }
}
