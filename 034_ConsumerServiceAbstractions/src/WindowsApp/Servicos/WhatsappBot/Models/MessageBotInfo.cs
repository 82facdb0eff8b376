/*
 * Holds a message's sequence number, recipient string and body text.
 */
namespace WindowsApp.Servicos.WhatsappBot.Models
{
    public class MessageBotInfo
    {
        public int Sequence { get; set; }
        public string To { get; set; }
        public string Body { get; set; }
    }
}
