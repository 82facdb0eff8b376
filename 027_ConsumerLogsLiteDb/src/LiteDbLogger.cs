/*
 * Connects the ILogger interface to LiteDbLogProvider. Each WriteLog call inserts one record
 * through the provider's Insert, then passes the returned response to ThrowWhenFalse instead of
 * returning it, because WriteLog returns nothing.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Responses;
using System;

namespace Consumer.Logs.LiteDb
{
    public class LiteDbLogger : ILogger
    {
        private LiteDbLogProvider provider;

        public LiteDbLogger(LiteDbLogProvider provider)
        {
            this.provider = provider;
        }

        public void WriteLog(EntryStatus status, string source, string message, Exception exception, string user)
        {
            var resp = this.provider.Insert(status, source, message, exception, user);
            resp.ThrowWhenFalse();
        }
    }
}
