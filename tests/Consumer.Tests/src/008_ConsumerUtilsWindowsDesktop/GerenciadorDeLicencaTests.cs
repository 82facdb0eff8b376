/*
 * Checks that GerenciadorDeLicenca refuses a licence package whose signature it cannot verify. It
 * tries this once with an empty public key and once with the public key of a key other than the
 * signer's. PacoteAssinadoPor builds a package signed by whichever RSA key it is given, so the
 * test decides which key signs.
 */
using CALVONO.Gestor.Dto;
using CALVONO.Gestor.Services;
using Consumer.CommonObjects;
using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Consumer.Tests.UtilsWindowsDesktop
{
    public class GerenciadorDeLicencaTests
    {
        /// <summary>
        /// LI is the base64 of the JSON "{}". The signature covers the UTF-8 bytes of LI, RK and
        /// SRK joined in that order, using SHA-256 with PKCS#1 v1.5 padding, and is stored in SSC
        /// as base64.
        /// </summary>
        private static SPackage PacoteAssinadoPor(RSA chave)
        {
            var container = new SContainer { LI = Convert.ToBase64String(Encoding.UTF8.GetBytes("{}")), RK = Convert.ToBase64String(new byte[16]), SRK = Convert.ToBase64String(new byte[16]) };
            var assinatura = chave.SignData(Encoding.UTF8.GetBytes(container.LI + container.RK + container.SRK), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return new SPackage { SContainer = container, SSC = Convert.ToBase64String(assinatura) };
        }

        [Fact]
        public void PacoteQueNaoPodeSerVerificadoEhRecusado()
        {
            // outraChave signs the package. chaveDoServidor is an unrelated 1024-bit key, and only
            // its public XML is given to the second manager.
            using (var outraChave = RSA.Create())
            using (var chaveDoServidor = new RSACryptoServiceProvider(1024))
            {
                var pacote = PacoteAssinadoPor(outraChave);

                // As the desktop licence service builds it: no public key, so nothing verifies.
                var semChave = new GerenciadorDeLicenca(SecurityKeys.K1, SecurityKeys.K2, SecurityKeys.K3, SecurityKeys.DelimitadorEsquerda, SecurityKeys.DelimitadorDireita, "");
                // In both cases the call must end in RuleValidationException instead of returning
                // a decrypted licence.
                Assert.Throws<RuleValidationException>(() => semChave.ObterLicencaDescriptografada(pacote, pacote.SContainer.BRK));

                var comOutraChave = new GerenciadorDeLicenca(SecurityKeys.K1, SecurityKeys.K2, SecurityKeys.K3, SecurityKeys.DelimitadorEsquerda, SecurityKeys.DelimitadorDireita, chaveDoServidor.ToXmlString(false));
                Assert.Throws<RuleValidationException>(() => comOutraChave.ObterLicencaDescriptografada(pacote, pacote.SContainer.BRK));
            }
        }
    }
}
