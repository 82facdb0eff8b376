/*
 * Subscription record as a response: identity, company and main document, associated computer,
 * usage dates, status, additional modules, length in months, creation time, plus Success and
 * Message.
 */
using Consumer.Providers.Application.Models;
using System;

namespace Consumer.Manager.Provider.Models
{
    public class SubscriptionResponse
        : Response
    {
        public string Id { get; set; }
        /// <summary>
        /// AssociatedComputerId, StartedUseIn and UseLimitDate are nullable and stay null when
        /// absent, while CreatedAt and QtyMonths fall back to DateTime.MinValue and 0.
        /// </summary>
        public int? AssociatedComputerId { get; set; }
        public string MainDocument { get; set; }
        public string CompanyName { get; set; }
        public string SubscriptionName { get; set; }
        public bool Free { get; set; }
        public string AssociatedComputerName { get; set; }
        public DateTime? StartedUseIn { get; set; }
        public DateTime? UseLimitDate { get; set; }
        public string Status { get; set; }
        public string AdditionalModules { get; set; }
        public int QtyMonths { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
