/*
 * Holds one opening period: a day number with start and end times.
 */
using System;
namespace Consumer.ServiceAbstractions.Services.ChatBots.ChatBotModels
{
    public class WorkDay
    {
        /// <summary>
        /// A plain int, not System.DayOfWeek, so no range is enforced here.
        /// </summary>
        public int DayOfWeek { get; set; }
        public TimeSpan StartAt { get; set; }
        public TimeSpan EndAt { get; set; }
    }
}
