using Consumer.CommonObjects.Responses;
using static CALVONO.Common.Extensions.ValidatorExtension;
using CALVONO.Gestor.Dto;

namespace Consumer.Services
{
    public static class GeneralExtensions
    {
        /// <summary>
        /// Define uma resposta com base na validação de um objeto
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static IExecutionResponse GetValidationResponse(this object self)
        {
            IExecutionResponse response;
            var messages = new System.Collections.Generic.List<string>();

            // Each validation result becomes one message; an empty result means success.
            var result = self.Validate(true);
            foreach (var item in result)
            {
                var text = item.ToString();
                messages.Add(text);
            }
            
            if (messages.Count == 0)
            {
                response = new ExecutionResponse();
            }
            else
            {
                // Failure carries all messages in ErrorMessages, with a generic summary text.
                response = new ExecutionResponse(false, "Existem validações")
                {
                    ErrorMessages = messages
                };
            }

            return response;
        }

        /// <summary>
        /// Define um retorno de erro no método caso uma exceção do tipo ResponseException seja encontrada no bloco try-catch
        /// </summary>
        /// <param name="self"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static IExecutionResponse HandleResponseException(this object self, ResponseException ex)
        {
            // The response carried by the exception is returned unchanged; self is not used.
            return ex.Response;
        }


        /// <summary>
        /// Grants the licence only by the client's e-mail domain; a null subscription, client or
        /// e-mail gives false.
        /// </summary>
        public static bool CheckConsumerLicence(this AssinaturaCompletaDto assinatura)
        {
            bool result = false;
            if (assinatura?.Cliente != null)
            {
                // Licenca do dono da base
                if (assinatura.Cliente.Email?.EndsWith("@licenciado.example") ?? false)
                {
                    result = true;
                }
                // Licenca de funcionarios para debug
                else if (assinatura.Cliente.Email?.EndsWith("@equipe.example") ?? false)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Verificar se é plano gratuito
        /// </summary>
        /// <param name="assinatura"></param>
        /// <returns></returns>
        public static bool CheckFreeSubscription(this AssinaturaCompletaDto assinatura)
        {
            // Defaults to free, so a null subscription or a null Gratuita counts as free; only an
            // explicit false is paid.
            bool result = true;
            if(assinatura?.Gratuita == false)
            {
                result = false;
            }
            return result;
        }
    }
}
