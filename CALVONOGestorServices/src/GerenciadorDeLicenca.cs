using CALVONO.Gestor.Dto;
using Consumer.CommonObjects;
using Newtonsoft.Json;
using System;
using System.Security.Cryptography;
using System.Text;

namespace CALVONO.Gestor.Services
{
    /// <summary>
    /// Opens a licence package: the signature SSC over LI, RK and SRK is checked with the maker's
    /// public key (RSA, SHA-256, as XML) before anything is decrypted. Without that key, or with a
    /// signature that doesn't match, the package is refused with a RuleValidationException.
    /// </summary>
    public class GerenciadorDeLicenca
    {
        private readonly string _k1;
        private readonly string _k2;
        private readonly string _k3;
        private readonly string _delimitadorEsquerda;
        private readonly string _delimitadorDireita;
        private readonly string _chavePublica;

        public GerenciadorDeLicenca(string k1, string k2, string k3, string delimitadorEsquerda, string delimitadorDireita, string chavePublica)
        {
            _k1 = k1;
            _k2 = k2;
            _k3 = k3;
            _delimitadorEsquerda = delimitadorEsquerda;
            _delimitadorDireita = delimitadorDireita;
            _chavePublica = chavePublica;
        }

        /// <summary>
        /// LI is decrypted with K1 and the package's own key BRK; its text is the licence as JSON.
        /// </summary>
        public AssinaturaCompletaDto ObterLicencaDescriptografada(SPackage pacote, byte[] BRK)
        {
            if (!AssinaturaValida(pacote))
                throw new RuleValidationException("Não foi possível verificar o pacote da licença.");

            var texto = new CryptoLegado(_k1 + Convert.ToBase64String(BRK), _k2, _k3, _delimitadorEsquerda, _delimitadorDireita).Desencriptar(pacote.SContainer.LI);

            return JsonConvert.DeserializeObject<AssinaturaCompletaDto>(texto);
        }

        private bool AssinaturaValida(SPackage pacote)
        {
            if (string.IsNullOrWhiteSpace(_chavePublica) || pacote?.SContainer == null || string.IsNullOrEmpty(pacote.SSC))
                return false;

            try
            {
                var conteudo = Encoding.UTF8.GetBytes(pacote.SContainer.LI + pacote.SContainer.RK + pacote.SContainer.SRK);
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(_chavePublica);
                    return rsa.VerifyData(conteudo, CryptoConfig.MapNameToOID("SHA256"), pacote.BSSC);
                }
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException)
            {
                return false;
            }
        }
    }
}
