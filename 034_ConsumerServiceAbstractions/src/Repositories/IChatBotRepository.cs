/*
 * Stand-alone contract, not built on the shared CRUD bases, that exposes a database path and a
 * connection string. Its contact and message operations are typed by the IChatBotContact and
 * IChatBotMessage interfaces.
 */
using System;
using System.Collections.Generic;
using Consumer.ServiceAbstractions.Entities.ChatBot;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IChatBotRepository
    {
        string DbPath { get; }
        string ConnectionString { get; }

        IChatBotContact GetContact(string receiver);
        void UpdateContact(IChatBotContact contact);
        void UpdateContactMessage(string receiver);
        IEnumerable<IChatBotMessage> GetPendingMessages();
        /// <summary>
        /// Messages are removed by Guid, whereas contacts are addressed by a receiver string.
        /// </summary>
        void DeleteMessage(Guid id);
        void InsertMessage(IChatBotMessage message);
    }
}
