/*
 * Holds two types: a JSON POST request that registers a group by identification, description, user
 * and password, and SaaSCompany, the company record that the register and update company requests
 * both send.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class RegisterGroupTecnoSpeedRequest 
        : Request
    {
        public string GroupIdentification { get; set; }
        public string GroupDescription { get; set; }
        public string GroupUser { get; set; }
        public string GroupPassword { get; set; }

        /// <summary>
        /// All four group values are stored as given, with no checks for null or empty.
        /// </summary>
        public RegisterGroupTecnoSpeedRequest(string accessToken, string groupIdentification, string groupDescription, string groupUser, string groupPassword)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);
            
            GroupIdentification = groupIdentification;
            GroupDescription = groupDescription;
            GroupUser = groupUser;
            GroupPassword = groupPassword;
        }
    }

    /// <summary>
    /// Every field except the certificate is a string, including CompanyStatus, CompanyNFCeStatus
    /// and CompanyCFeSatStatus, which here do not use the status enums.
    /// </summary>
    public class SaaSCompany
    {
        public string GroupHandle { get; set; }
        public string CompanyHandle { get; set; }
        public string CompanyUF { get; set; }
        public string CompanyCityId { get; set; }
        public string CompanyCnpj { get; set; }
        public string CompanyStateRegistration { get; set; }
        public string CompanyName { get; set; }
        public string CompanyIdentification { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyStatus { get; set; }
        public string CompanyEmail { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyPhone { get; set; }
        public string UsePluginA3 { get; set; }
        public string CompanyNFCeStatus { get; set; }
        public string CompanyCFeSatStatus { get; set; }
        public string CompanyNFCeCertificatePassword { get; set; }
        /// <summary>
        /// Raw certificate bytes, kept next to their password in CompanyNFCeCertificatePassword.
        /// </summary>
        public byte[] CompanyCertificateByte { get; set; }
    }
}
