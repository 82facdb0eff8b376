/*
 * Signals an access token error, with or without a message.
 */
using System;
namespace Consumer.ServiceAbstractions.Services.Auth.AuthModels
{
    public class AccessTokenException : Exception
    {
        /// <summary>
        /// Leaves the message to the base Exception default.
        /// </summary>
        public AccessTokenException()
        {
        }

        public AccessTokenException(string message) : base(message)
        {
        }
    }
}
