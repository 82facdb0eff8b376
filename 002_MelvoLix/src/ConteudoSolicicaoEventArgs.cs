/*
 * Event arguments that hold a request's origin, URL, authorization and payload. ServicoTSBase
 * fills one of these before it logs the fields.
 */
using System;

namespace MelvoLix
{
    public class ConteudoSolicicaoEventArgs : EventArgs
    {
        public string Origem { get; set; }
        public string Url { get; set; }
        public string Autorizacao { get; set; }
        public string Dados { get; set; }

        public ConteudoSolicicaoEventArgs()
        {
        }
    }
}
