using System;

namespace Consumer.Common.Db
{
    public class DBKeyNotFoundException : Exception
    {
        public DBKeyNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// The id becomes the message text, so the only detail callers get is the id itself.
        /// </summary>
        public DBKeyNotFoundException(int id) : base(id.ToString())
        {
        }
    }
}
