/*
 * Polling result: a package id, the merchant id, an opened flag and the orders included in the
 * package.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Polling
{
	public class SendPollingMerchantResponse : Response
	{
		public string PollingPackageId { get; set; }
        
        public string MerchantId { get; set; }
        
        public bool Opened { get; set; }
        
        public IEnumerable<PollingOrder> Orders { get; set; }
    }
}
