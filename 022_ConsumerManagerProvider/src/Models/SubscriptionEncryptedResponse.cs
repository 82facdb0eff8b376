/*
 * Response carrying an SContainer and SSC text, which BSSC decodes from Base64.
 */
using Consumer.Providers.Application.Models;
using CALVONO.Gestor.Dto;
using System;

namespace Consumer.Manager.Provider.Models
{
    public class SubscriptionEncryptedResponse 
        : Response
    {
        public SContainer SContainer { get; set; }
        public string SSC { get; set; }
        /// <summary>
        /// Decoded anew on every read; a null or empty SSC gives null, and text that isn't valid
        /// Base64 makes Convert.FromBase64String throw FormatException.
        /// </summary>
        public byte[] BSSC 
        {
            get 
            {
                if (string.IsNullOrEmpty(SSC)) return null;
                return Convert.FromBase64String(SSC);
            }
        }
    }
}
