/*
 * Pairs a NeverStop return code with a message text.
 */
namespace Consumer.Services.Fiscal.NeverStopModels
{
    public class RespostaNeverStop
    {
        public RetornosNeverStop RetornoNeverStop { get; set; }

        public string Mensagem { get; set; }
    }
}
