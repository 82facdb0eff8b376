/*
 * Holds a receiver's id and name with a status text.
 */
namespace Consumer.ServiceAbstractions.Services.ChatBots.ChatBotModels
{
    public class StatusParam
    {
        public string ReceiverId { get; set; }
        public string ReceiverName { get; set; }
        public string Status { get; set; }
    }
}
