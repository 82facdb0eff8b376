/*
 * An Exception subtype with no added members, built with or without a message.
 */
using System;

namespace CALVONO.Common
{
    public class EmptyDataException : Exception
    {
        public EmptyDataException() : base() { }
        public EmptyDataException(string message) : base(message) { }
    }
}
