/*
 * Queues outgoing bot messages for one chat contact, derived once from the digits of the phone
 * number, and stamps each message with an increasing sequence number in the order it was added.
 */
using Consumer.Common.Formatting;
using CALVONO.Common.Extensions;
using System.Collections.Generic;
using WindowsApp.Servicos.WhatsappBot.Models;

namespace Consumer.Services.V20.ChatBots
{
    public class MessageQueueService
    {
        public string ChatTo { get; private set; }

        /// <summary>
        /// Starts at 1 and is post-incremented, so three added messages get 1, 2 and 3.
        /// </summary>
        private int sequence = 1;
        private readonly List<MessageBotInfo> lista = new List<MessageBotInfo>();

        private readonly ITextFormatting formatting = new WhatsAppFormatting();

        public MessageQueueService(string phoneNumber)
        {
            var number = phoneNumber.SelecionarApenasNumeros();
            ChatTo = formatting.ToContact(number);
        }

        public void AddMessage(string message)
        {
            var item = new MessageBotInfo
            {
                Sequence = sequence++,
                To = ChatTo,
                Body = message
            };

            lista.Add(item);
        }

        /// <summary>
        /// Returns the live internal list, so later additions show up through it.
        /// </summary>
        public IEnumerable<MessageBotInfo> GetList() => lista;
    }
}
