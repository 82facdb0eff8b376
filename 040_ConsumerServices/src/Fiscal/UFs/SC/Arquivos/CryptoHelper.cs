/*
 * Crypto and encoding helpers behind the EAD signature: RSA encryption with a public key held as
 * XML, an MD5 digest of a file, and conversion of byte arrays to hex or Base64 text. Each RSA call
 * creates and disposes its own provider, so no key state is shared between calls.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public static class CryptoHelper
    {
        private static string RsaPublicKey
        {
            get
            {
                return "<RSAKeyValue><Modulus>21wEnTU+mcD2w0Lfo1Gv4rtcSWsQJQTNa6gio05AOkV/Er9w3Y13Ddo5wGtjJ19402S71HUeN0vbKILLJdRSES5MHSdJPSVrOqdrll/vLXxDxWs/U0UT1c8u6k/Ogx9hTtZxYwoeYqdhDblof3E75d9n2F0Zvf6iTb4cI7j6fMs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            }
        }
        
        private static string RsaPrivateKey
        {
            get {
                return "RSA_PRIVATE_KEY_PLACEHOLDER";
            }
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of strText with OAEP padding (the true argument). OAEP is
        /// randomized, so the same text gives different bytes on each call. The output is as long
        /// as the loaded key's modulus, and FromXmlString replaces the key size given to the
        /// constructor.
        /// </summary>
        public static byte[] Encryption(string strText)
        {
            var textBytes = Encoding.UTF8.GetBytes(strText);
            using (var enkey = new RSACryptoServiceProvider(1024))
            {
                try
                {
                    enkey.FromXmlString(RsaPublicKey.ToString());

                    var encryptedBytes = enkey.Encrypt(textBytes, true);

                    return encryptedBytes;
                }
                finally
                {
                    // Keeps the imported key from being stored in the CSP key container after
                    // disposal, whether or not Encrypt threw.
                    enkey.PersistKeyInCsp = false;
                }
            }
        }

        public static string EncryptionText(string strText)
        {
            return Convert.ToBase64String(Encryption(strText));
        }

        public static string Decryption(string strText)
        {
            using (var dekey = new RSACryptoServiceProvider(1024))
            {
                try
                {
                    var sEncryptedString = strText;
                    dekey.FromXmlString(RsaPrivateKey);
                    var strBytes = Convert.FromBase64String(sEncryptedString);
                    var bPlain = dekey.Decrypt(strBytes, true);

                    return Encoding.UTF8.GetString(bPlain).ToString();
                }
                finally
                {
                    dekey.PersistKeyInCsp = false;
                }
            }
        }
        
        /// <summary>
        /// Reads the whole file and returns its 16-byte digest; a missing file throws from
        /// File.OpenRead.
        /// </summary>
        public static byte[] GenerateHashMD5FromFile(string fileName)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(fileName))
                {
                    return md5.ComputeHash(stream);
                }
            }
        }
        
        /// <summary>
        /// Lowercase, two digits per byte, no separators: {0x0A, 0xFF} gives "0aff", so the text is
        /// twice the byte count.
        /// </summary>
        public static string ConvertBytesToStringHex(byte[] bytes)
        {
            var sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                var hex = b.ToString("x2");
                hex = hex.Replace("-", "");
                sb.Append(hex);
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns null instead of throwing, for example on a null array.
        /// </summary>
        public static string ConvertBytesToString64(byte[] data)
        {
            try
            {
                return Convert.ToBase64String(data);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
