/*
 * A status string, an opened flag, and optional next-closing and last-polling times for one
 * merchant.
 */
using Consumer.Providers.Application.Models;
using System;

namespace MeldaNia.Provider.Models.Polling
{
    public class MerchantStatusResponse : Response
    {
        public string Id { get; set; }

        public string Status { get; set; }

        public bool IsOpened { get; set; }

        public DateTime? NextClosingAt { get; set; }

        public DateTime? LastPollingAt { get; set; }
    }
}
