/*
 * Derives a 32-byte AES key and a 16-byte IV once in the constructor and uses them for both
 * directions. Encriptar wraps the text in the delimiters, encrypts its UTF-8 bytes and returns
 * Base64; Desencriptar reverses those steps and strips the delimiters.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CALVONO.Gestor.Services
{
    /// <summary>
    /// AES (CBC) over the text wrapped in the two delimiters; the key comes from the passphrase and
    /// K2, the IV from K3. Decrypting text that doesn't come back wrapped in the delimiters throws.
    /// </summary>
    public class CryptoLegado
    {
        private readonly byte[] _chave;
        private readonly byte[] _iv;
        private readonly string _delimitadorEsquerda;
        private readonly string _delimitadorDireita;

        public CryptoLegado(string fraseSenha, string k2, string k3, string delimitadorEsquerda, string delimitadorDireita)
        {
            // SHA-256 yields 32 bytes, which selects AES-256; a null passphrase or k2 concatenates
            // as empty.
            using (var sha = SHA256.Create())
                _chave = sha.ComputeHash(Encoding.UTF8.GetBytes(fraseSenha + k2));
            // MD5's 16 bytes match the AES block size the IV must have; a null k3 hashes as empty.
            using (var md5 = MD5.Create())
                _iv = md5.ComputeHash(Encoding.UTF8.GetBytes(k3 ?? string.Empty));
            _delimitadorEsquerda = delimitadorEsquerda ?? string.Empty;
            _delimitadorDireita = delimitadorDireita ?? string.Empty;
        }

        public string Encriptar(string texto)
        {
            var dados = Encoding.UTF8.GetBytes(_delimitadorEsquerda + texto + _delimitadorDireita);
            using (var aes = Aes.Create())
            using (var cripto = aes.CreateEncryptor(_chave, _iv))
                return Convert.ToBase64String(cripto.TransformFinalBlock(dados, 0, dados.Length));
        }

        public string Desencriptar(string textoCriptografado)
        {
            var dados = Convert.FromBase64String(textoCriptografado);
            string texto;
            using (var aes = Aes.Create())
            using (var cripto = aes.CreateDecryptor(_chave, _iv))
                texto = Encoding.UTF8.GetString(cripto.TransformFinalBlock(dados, 0, dados.Length));

            // The length test rejects text where the delimiters would overlap, such as "ab" with
            // delimiters "ab" and "b"; without it Substring would get a negative length.
            if (texto.Length < _delimitadorEsquerda.Length + _delimitadorDireita.Length || !texto.StartsWith(_delimitadorEsquerda) || !texto.EndsWith(_delimitadorDireita))
                throw new CryptographicException("Conteúdo criptografado inválido.");

            // With "[" and "]", "[abc]" gives start 1 and length 5 - 1 - 1 = 3, so "abc".
            return texto.Substring(_delimitadorEsquerda.Length, texto.Length - _delimitadorEsquerda.Length - _delimitadorDireita.Length);
        }
    }
}
