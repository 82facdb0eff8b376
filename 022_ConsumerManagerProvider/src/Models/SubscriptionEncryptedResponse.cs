using Consumer.Providers.Application.Models;
using System;

namespace Consumer.Manager.Provider.Models
{
    /// <summary>
    /// Subscription data delivered as Base64 strings, with byte views decoded on every read.
    /// </summary>
    public class SubscriptionEncryptedResponse 
        : Response
    {
        public SContainer SContainer { get; set; }
        public string SSC { get; set; }
        public byte[] BSSC 
        {
            get 
            {
                // An empty or null SSC gives null instead of throwing.
                if (string.IsNullOrEmpty(SSC)) return null;
                return Convert.FromBase64String(SSC);
            }
        }
    }

    /// <summary>
    /// Container of Base64 fields; LI is not decoded here.
    /// </summary>
    public class SContainer
    {
        public string LI { get; set; }
        public string RK { get; set; }
        public string SRK { get; set; }
        public byte[] BRK
        {
            get
            {
                // Unlike BSSC, this has no empty check: a null RK throws, and any non-Base64 value
                // throws FormatException.
                return Convert.FromBase64String(RK);

            }
        }
        public byte[] BSRK
        {
            get
            {
                return Convert.FromBase64String(SRK);

            }
        }
    }
}
