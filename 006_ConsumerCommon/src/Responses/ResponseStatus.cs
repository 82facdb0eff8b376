using Consumer.Abstractions.Operations;

namespace Consumer.Common.Responses
{
    /// <summary>
    /// Resposta de status.
    /// </summary>
    public class ResponseStatus : ResponseInfo<OperationStatus>
    {
    }
}
