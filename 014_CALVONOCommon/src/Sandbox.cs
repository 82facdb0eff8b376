/*
 * Holds sandbox-environment settings: a switch, an HTML fragment that marks pages as a sandbox,
 * and a check on an email domain.
 */
using System;

namespace CALVONO.Common
{
    public class Sandbox
    {
        /// <summary>
        /// As a static readonly field set to false, this value stays the same for the whole life of
        /// the process.
        /// </summary>
        public static readonly Boolean IsSandbox = false;
        
        /// <summary>
        /// This is a verbatim string, so the markup keeps its line breaks. The two red banners are
        /// fixed at the top and bottom of the page, at half opacity and with a high z-index so they
        /// stay over other content.
        /// </summary>
        public static readonly String RenderHtmlCssTagSandbox = @"
    <style>
        .ambiente-sandbox {
            position: fixed;
            left: 0;
            width: 100%;
            padding: 0;
            font-weight: bold;
            color: #fff;
            text-align: center;
            background-color: #ff0000;
            opacity: 0.5;
            z-index: 10000;
        }
            .ambiente-sandbox.ambiente-sandbox-top {
                top: 0;
            }
            .ambiente-sandbox.ambiente-sandbox-bottom {
                bottom: 0;
            }
    </style>
    <div class='ambiente-sandbox ambiente-sandbox-top'>Ambiente SANDBOX (Fictício)</div>
    <div class='ambiente-sandbox ambiente-sandbox-bottom'>Ambiente SANDBOX (Fictício)</div>";

        /// <summary>
        /// NÃO usar este método para lógica de negócios como encaminhar email em ambiente 'Sandbox'!
        /// Isso causará problemas com RESTs.
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static Boolean IsValidEmailInSandbox(String email)
        {
            // This is a case-insensitive suffix match on the domain. A null email throws instead
            // of returning false.
            return email.EndsWith(@"@sandbox-loja.example", StringComparison.InvariantCultureIgnoreCase);
        }

    }
}
