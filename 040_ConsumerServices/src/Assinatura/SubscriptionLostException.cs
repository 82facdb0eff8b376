/*
 * Serializable ApplicationException whose two constructors pass the message, and optionally an
 * inner exception, straight to the base class.
 */
using System;

namespace Consumer.Services.Assinatura
{
    [Serializable]
    public class SubscriptionLostException : ApplicationException
    {
        public SubscriptionLostException(string message)
            : base(message)
        {
        }

        public SubscriptionLostException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
