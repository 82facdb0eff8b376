using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using System;

namespace Consumer.Logs.LiteDb
{
    /// <summary>
    /// Stored document for one log entry; ID is the LiteDB key.
    /// </summary>
    public class LiteDbLogRecord : ILogEntry
    {
        public long ID { get; set; }

        public DateTime OccurredAt { get; set; }

        public EntryStatus Status { get; set; }

        public string Source { get; set; }

        public string Message { get; set; }

        public string ExceptionMessage { get; set; }

        public string User { get; set; }

        /*É a correção de um erro de grafia. Nunca deveria ter sido criada essa propriedade, mas vai manter.*/
        public DateTime? OcccuredAt { get; set; }
    }
}
