/*
 * Request bodies for the provider that uses email and token credentials: a session request and a
 * card sale whose PagSeguro data block starts empty.
 */
using CALVONO.Common.PaymentHub.Models;

namespace CALVONO.Common.PaymentHub.Providers.PagSeguro
{
    public class PagSeguroCredentials
    {
        public string Email { get; set; }
        public string Token { get; set; }
    }

    public class PagSeguroGetSessionRequest : PaymentHubBaseRequest
    {
        public PagSeguroCredentials PaymentProviderCredentials { get; set; }
    }

    public class PagSeguroSale : PaymentHubBaseSaleRequest
    {
        public PagSeguroCredentials PaymentProviderCredentialsObject { get; set; }

        public PaymentHubCard CreditCard { get; set; }

        public Models.PagSeguroData PagSeguro { get; set; } = new Models.PagSeguroData();
    }

}
