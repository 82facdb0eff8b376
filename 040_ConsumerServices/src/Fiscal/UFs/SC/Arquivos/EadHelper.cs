/*
 * Builds the signature text for the EAD line and wraps the outcome in a SingleResponse, so callers
 * check Success instead of catching exceptions.
 */
using System;
using Consumer.CommonObjects.Responses;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public static class EadHelper
    {
        public static SingleResponse<string> RetornarAssinatura(string caminho)
        {
             SingleResponse<string> response;
            
             var codigoABST = 16;
             try
             {
                 var tipoAssinatura = Convert.ToByte(codigoABST);
                 var hashMD5 = CryptoHelper.GenerateHashMD5FromFile(caminho);
                
                 // 17 bytes: the codigoABST value first, then the 16 MD5 bytes; their hex text is
                 // 34 characters.
                 var codeHashTaxIdentifier = new byte[17];
                 codeHashTaxIdentifier[0] = tipoAssinatura;
                 Array.Copy(hashMD5, 0, codeHashTaxIdentifier, 1, hashMD5.Length);
                
                 var assinaturaDigital = CryptoHelper.ConvertBytesToStringHex(codeHashTaxIdentifier);
                 // The hex text is encrypted and hex-encoded again. For a 1024-bit key, the 128
                 // cipher bytes become 256 characters, the width of RegistroEad.AssinaturaDigital.
                 assinaturaDigital = CryptoHelper.ConvertBytesToStringHex(CryptoHelper.Encryption(assinaturaDigital));
                 response = new SingleResponse<string>
                 {
                    Model = assinaturaDigital,
                 };
             }
             catch (Exception exception)
             {
                 response = new SingleResponse<string>(exception);
             }
             return response;
        }
    }
}
