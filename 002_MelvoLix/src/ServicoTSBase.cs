/*
 * Base for service classes. It holds an optional logger and writes each request's origin, URL,
 * authorization and data as info entries.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;

namespace MelvoLix
{
    public abstract class ServicoTSBase
    {
        protected ILogger Logger;

        public ServicoTSBase(ILogger logger)
        {
            this.Logger = logger;
        }

        protected void RegistrarSolicitacao(String origem, String autorizacao, String url, String dados = "N/I")
        {
            ConteudoSolicicaoEventArgs args = new ConteudoSolicicaoEventArgs()
            {
                Origem = origem,
                Url = url,
                Autorizacao = autorizacao,
                Dados =  dados
            };

            // Logging errors are swallowed, so a failing logger cannot interrupt the caller.
            try
            {
                Logger?.WriteInfo("Origem: " + args.Origem);
                Logger?.WriteInfo("Url: " + args.Url);
                // The authorization value is logged only as *** when present and as empty
                // otherwise, so the token itself is never written.
                Logger?.WriteInfo("Autorizacao: " + (String.IsNullOrEmpty(args.Autorizacao) ? String.Empty : "***"));
                Logger?.WriteInfo("Dados: " + args.Dados);
            }
            catch (Exception)
            {
            }
        }
    }
}
