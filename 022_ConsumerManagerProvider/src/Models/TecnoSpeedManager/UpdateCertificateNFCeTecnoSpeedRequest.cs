/*
 * JSON PUT request, authenticated with a bearer token, that updates a company's certificate by
 * sending the company handle, the certificate password and the certificate bytes.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class UpdateCertificateNFCeTecnoSpeedRequest
        : Request
    {
        public string CompanyHandle { get; set; }
        public string CompanyNFCeCertificatePassword { get; set; }
        public byte[] CompanyCertificateByte { get; set; }

        /// <summary>
        /// The byte array is assigned by reference, so changing it after construction changes what
        /// the request carries.
        /// </summary>
        public UpdateCertificateNFCeTecnoSpeedRequest(string accessToken, string companyHandle, 
            string companyNFCeCertificatePassword, byte[] companyCertificateByte)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Put;
            AddBearerAuthentication(accessToken);

            CompanyHandle = companyHandle;
            CompanyNFCeCertificatePassword = companyNFCeCertificatePassword;
            CompanyCertificateByte = companyCertificateByte;
        }
    }
}
