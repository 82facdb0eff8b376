/*
 * Reply carrying the single SignatureAc string found for the requested Cnpj.
 */
using Consumer.Providers.Application.Models;

namespace  Consumer.Manager.Provider.Models
{
    public class GetSignatureAcByCnpjResponse : Response
    {
        public string SignatureAc { get; set; }
    }
}
