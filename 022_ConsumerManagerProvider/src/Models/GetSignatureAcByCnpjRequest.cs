/*
 * Bearer-authenticated GET with Form content that carries one Cnpj string, used to look up the
 * matching SignatureAc value.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetSignatureAcByCnpjRequest : Request
    {
        public string Cnpj { get; set; }

        public GetSignatureAcByCnpjRequest(string accessToken, string cnpj)
        {
            ContentType = ContentType.Form;
            Method = RequestMethod.Get;
            
            AddBearerAuthentication(accessToken);

            Cnpj = cnpj;
        }
    }
}
