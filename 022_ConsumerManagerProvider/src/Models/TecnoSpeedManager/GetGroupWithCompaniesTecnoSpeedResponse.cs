/*
 * A group with its identification, description and handle, holding a list of companies; each
 * company has registration, address and contact data, a status, an optional certificate expiry
 * date and its own list of fiscal modules, each with a name and a status.
 */
using Consumer.Providers.Application.Models;
using System;
using System.Collections.Generic;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class GetGroupWithCompaniesTecnoSpeedResponse : Response
    {
        public string GroupIdentification { get; set; }
        public string GroupDescription { get; set; }
        public string GroupHandle { get; set; }
        public List<CompanyTecnoSpeedResponse> Companies { get; set; }        
    }

    public class CompanyTecnoSpeedResponse
    {        
        public string CompanyHandle { get; set; }
        public string CompanyCnpj { get; set; }
        public string CompanyIdentification { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyName { get; set; }
        public string CompanyUF { get; set; }
        public string CompanyCityId { get; set; }
        public string CompanyEmail { get; set; }
        public string CompanyStateRegistration { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyPhone { get; set; }
        /// <summary>
        /// Typed as CompanyTecnoSpeedStatus, so Ativa and Active denote the same value here.
        /// </summary>
        public CompanyTecnoSpeedStatus CompanyStatus { get; set; }
        /// <summary>
        /// Nullable, so it stays null when no expiry date is present.
        /// </summary>
        public DateTime? CertificateExpirationDate { get; set; }
        public List<FiscalModuleTecnoSpeedResponse> FiscalModules { get; set; }
    }

    public class FiscalModuleTecnoSpeedResponse
    {
        public string Name { get; set; }
        public FiscalModuleTecnoSpeedStatus Status { get; set; }
    }
}
