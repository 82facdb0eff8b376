/*
 * Outcome of one diagnostic test: which service, success flag, messages, exception and HTTP
 * status.
 */
using Consumer.Services.Config;
using System;
using System.Net;

namespace Consumer.Services.Infra.Diagnostico
{
    public class DiagnosticoServicoModel
    {
        public DiagnosticoServicoModel(DiagnosticoServicoEnum servicoEnum)
        {
            Servico = servicoEnum;
        }

        public DiagnosticoServicoEnum Servico { get; internal set; }

        public bool Sucesso { get; set; }

        public string MensagemSucesso { get; set; }

        public string MensagemErro { get; set; }

        public Exception Excecao { get; set; }

        /// <summary>
        /// Null when no exception was recorded.
        /// </summary>
        public string NomeExcecao => Excecao?.GetType().Name;

        public HttpStatusCode? CodigoRespostaHttp { get; set; }

        /// <summary>
        /// Prefers the success message; a failed test, with MensagemSucesso unset, shows
        /// MensagemErro.
        /// </summary>
        public string Mensagem => MensagemSucesso ?? MensagemErro;
    }
}
