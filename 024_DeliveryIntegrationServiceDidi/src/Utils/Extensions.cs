/*
 * Provides two extension checks on platform responses. Validate tells whether a SendResult is
 * usable at all. ThrowWhenNotSuccess turns a failed ApiResponse into an exception:
 * UnauthorizedAccessException for the authentication codes from DidiErrorCodes, and DidiException
 * for everything else.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Didi.Models;
using DeliveryIntegration.Service.Didi.Utils;
using DeliveryIntegration.Service.OrderIntegrationHub;
using DeliveryIntegration.Service.OrderIntegrationHub.Models.Events;
using DeliveryIntegration.Service.OrderIntegrationHub.Models.Shared;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace DeliveryIntegration.Service.Didi.Utils
{
    public static class Extensions
    {
        //Validate si la info contiene datos
        public static bool Validate(this SendResult self)
        {
            // A result is valid only when it exists, reports success and has non-empty content; if
            // any one of these fails, it returns false.
            bool result = true;
            if (self == null || self.Success == false || String.IsNullOrEmpty(self.Content))
            {
                result = false;
            }
            return result;
        }

        public static void ThrowWhenNotSuccess<T>(this ApiResponse<T> response)
        {
            // On a successful response the method returns without throwing.
            var authErrorCodes = DidiErrorCodes.GetAuthErrorCodes();

            if (!response.IsSuccess)
            {
                // Only the error number decides the exception type; the error message is passed
                // through as given.
                if (authErrorCodes.Contains(response.ErrorNumber))
                {
                    throw new UnauthorizedAccessException(response.ErrorMessage);
                }
                else
                {
                    throw new DidiException(response.ErrorNumber, response.ErrorMessage);
                }
            }
        }
    }
}
