using Consumer.Abstractions.Operations;
namespace Consumer.ServiceAbstractions.Commom
{
    /// <summary>
    /// Boolean result together with a message.
    /// </summary>
    public class ValidResponse : IResponseInfo<bool>
    {
        public bool Value { get; set; }
        public string Message { get; set; }
    }
}
