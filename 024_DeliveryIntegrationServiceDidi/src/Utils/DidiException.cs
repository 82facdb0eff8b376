using System;

namespace DeliveryIntegration.Service.Didi.Utils
{
    /// <summary>
    /// Error reply of the 99Food API (error_number other than 0 and not an authentication code).
    /// </summary>
    public class DidiException : Exception
    {
        public int ErrorNumber { get; }

        public DidiException(int errorNumber, string message) : base(message)
        {
            ErrorNumber = errorNumber;
        }
    }
}
