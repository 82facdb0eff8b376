/*
 * Encrypts text with AES under a key derived from a password. Each Encrypt call draws a new random
 * salt and IV, derives a 32-byte key with PBKDF2, and returns Base64 of salt, IV and ciphertext in
 * that order. Decrypt splits the same layout and derives the same key. Changing the sizes, the
 * iteration count or the key length makes earlier outputs undecryptable.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Consumer.Common.Crypto
{
    /// <summary>
    /// AES com chave derivada da senha (PBKDF2); o sal e o IV, novos a cada chamada, vão à frente do
    /// texto cifrado em Base64.
    /// </summary>
    public static class CryptoUtility
    {
        private const int TamanhoSal = 16;
        private const int TamanhoIv = 16;
        private const int Iteracoes = 10000;

        public static string Encrypt(string texto, string senha)
        {
            var sal = new byte[TamanhoSal];
            var iv = new byte[TamanhoIv];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(sal);
                rng.GetBytes(iv);
            }

            var dados = Encoding.UTF8.GetBytes(texto);
            using (var aes = Aes.Create())
            using (var cripto = aes.CreateEncryptor(Chave(senha, sal), iv))
            {
                var cifrado = cripto.TransformFinalBlock(dados, 0, dados.Length);
                // Aes.Create defaults to CBC with PKCS7 padding, so a 5-byte text gives 16
                // ciphertext bytes. The output is 48 bytes, which is 64 Base64 characters.
                var saida = new byte[TamanhoSal + TamanhoIv + cifrado.Length];
                Buffer.BlockCopy(sal, 0, saida, 0, TamanhoSal);
                Buffer.BlockCopy(iv, 0, saida, TamanhoSal, TamanhoIv);
                Buffer.BlockCopy(cifrado, 0, saida, TamanhoSal + TamanhoIv, cifrado.Length);
                return Convert.ToBase64String(saida);
            }
        }

        public static string Decrypt(string textoCifrado, string senha)
        {
            var entrada = Convert.FromBase64String(textoCifrado);
            // Even an empty text encrypts to one 16-byte block, so valid input is always longer
            // than the 32-byte header.
            if (entrada.Length <= TamanhoSal + TamanhoIv)
                throw new CryptographicException("Conteúdo criptografado inválido.");

            var sal = new byte[TamanhoSal];
            var iv = new byte[TamanhoIv];
            Buffer.BlockCopy(entrada, 0, sal, 0, TamanhoSal);
            Buffer.BlockCopy(entrada, TamanhoSal, iv, 0, TamanhoIv);

            using (var aes = Aes.Create())
            using (var cripto = aes.CreateDecryptor(Chave(senha, sal), iv))
            {
                var dados = cripto.TransformFinalBlock(entrada, TamanhoSal + TamanhoIv, entrada.Length - TamanhoSal - TamanhoIv);
                return Encoding.UTF8.GetString(dados);
            }
        }

        private static byte[] Chave(string senha, byte[] sal)
        {
            // This constructor uses HMAC-SHA1. The 32 derived bytes give an AES-256 key.
            using (var derivador = new Rfc2898DeriveBytes(senha, sal, Iteracoes))
                return derivador.GetBytes(32);
        }
    }
}
