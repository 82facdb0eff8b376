/*
 * Full merchant profile: identity and contact data, display and sorting choices, ordering and
 * customer auth schemes, and address and opening hours. It also nests the schedule, delivery,
 * payment and integration settings.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants
{
    public class GetMerchantResponse : Response
    {
        /// <summary>
        /// Two identifiers sit side by side: a string Id and a numeric Code.
        /// </summary>
        public string Id { get; set; }

        public long Code { get; set; }
        
        public string Name { get; set; }
        
        public string Url { get; set; }
        
        public string Email { get; set; }
        
        public string Phone { get; set; }
        
        public string WhatsApp { get; set; }

        public string CompanyName { get; set; }
        
        public string DocumentNumber { get; set; }
        
        public string Description { get; set; }
        
        public string LogoUrl { get; set; }
        
        public string CoverUrl { get; set; }
        
        public string Segment { get; set; }

        public string Language { get; set; }
        
        public MerchantTheme Theme { get; set; }

        public MerchantItemsSortType ItemsSortType { get; set; }

        public MerchantCategoriesSortType CategoriesSortType { get; set; }

        public MerchantCategoriesViewMode CategoriesViewMode { get; set; }
        
        public MerchantCustomerAuthScheme CustomerAuthScheme { get; set; }
        
        public MerchantOrderingMethod OrderingMethod { get; set; }
        
        public bool LinkWizardAnswersToParentItem { get; set; }
        
        /// <summary>
        /// Nullable, so a missing minimum can be told apart from a minimum of 0.
        /// </summary>
        public decimal? MinimumOrder { get; set; }
        
        public bool ChatEnabled { get; set; }

        public bool DocumentRequired { get; set; }
        
        public bool ShowAddress { get; set; }
        
        public Address Address { get; set; }
        
        /// <summary>
        /// Nullable int; null means no value was provided, which is distinct from 0.
        /// </summary>
        public int? TimeZone { get; set; }
        
        /// <summary>
        /// Null when absent, since no constructor initializes the list.
        /// </summary>
        public IList<MerchantOpeningHour> OpeningHours { get; set; }
        
        public MerchantScheduleConfiguration ScheduleConfiguration { get; set; }
        
        /// <summary>
        /// Carries the same five properties as GetMerchantDeliveryResponse, nested here instead of
        /// returned on its own.
        /// </summary>
        public MerchantDeliveryConfiguration DeliveryConfiguration { get; set; }
        
        public MerchantPaymentConfiguration PaymentConfiguration { get; set; }
        
        public MerchantIntegrationsConfiguration IntegrationsConfiguration { get; set; }
    }
}
