/*
 * Exception carrying only a message; PaymentHubPagSeguroApi throws it when a card charge fails.
 */
using System;

namespace CALVONO.Common.PaymentHub.Exceptions
{
    public class PaymentHubRequestException: Exception
    {
        public PaymentHubRequestException(string message): base(message)
        {

        }
    }
}
