/*
 * Carries one progress notification: time, status, source, message, optional exception and extra
 * text. Both constructors stamp the time with local DateTime.Now, and the two-argument form also
 * sets source and message.
 */
using System;

namespace Consumer.CommonObjects.Progress
{
    public class ProgressData
    {
        public DateTime OcccuredAt { get; set; }
        public EntryStatus Status { get; set; }
        public string Source { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public string AdditionalInfo { get; set; }

        public ProgressData()
        {
            OcccuredAt = DateTime.Now;
        }

        public ProgressData(string source, string message) : this()
        {
            // Info is the enum's zero value, so the parameterless constructor also ends with
            // Status Info.
            this.Status = EntryStatus.Info;
            this.Source = source;
            this.Message = message;

        }

    }
}
