using System;

namespace Consumer.Common.Db
{
    public class DBKeyNotFoundException : Exception
    {
        public DBKeyNotFoundException()
        {
        }

        public DBKeyNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// The id becomes the message text, so the only detail callers get is the id itself.
        /// </summary>
        public DBKeyNotFoundException(int id) : base(id.ToString())
        {
        }

        /// <summary>
        /// Throws for the entity name and key that were not found.
        /// </summary>
        public static void Throw(string entidade, object id)
        {
            throw new DBKeyNotFoundException($"{entidade} não encontrado(a): {id}");
        }
    }
}
