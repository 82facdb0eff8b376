/*
 * Defines the contracts for a chat bot contact and for one message sent to it. A contact holds
 * per-recipient counters and timestamps for sent and received messages, plus an optional thread,
 * when it was created and an optional pause on automation. Its four Get methods expose values that
 * implementations derive from those fields.
 */
using System;
namespace Consumer.ServiceAbstractions.Entities.ChatBot
{
    public interface IChatBotContact
    {
        string To { get; set; }
        string Thread { get; set; }
        int CountSentMessages { get; set; }
        DateTime LastSentMessage { get; set; }
        int CountReceiveMessages { get; set; }
        DateTime LastReceiveMessage { get; set; }
        DateTime CreatedAt { get; set; }
        DateTime? ThreadCreatedAt { get; set; }
        /// <summary>
        /// Null when automation has no pause set.
        /// </summary>
        DateTime? AutomationPausedUntil { get; set; }

        /// <summary>
        /// The way these results are worked out is left to the implementing class.
        /// </summary>
        DateTime GetLastMessage();
        int GetTotalMessage();
        bool GetThreadExpired();
        bool GetAutomationEnabled();
    }

    public interface IChatBotMessage
    {
        Guid Id { get; set; }
        string To { get; set; }
        string Body { get; set; }
        DateTime CreatedAt { get; set; }
        /// <summary>
        /// Order of the message within its recipient's messages.
        /// </summary>
        int Sequence { get; set; }
    }
}
