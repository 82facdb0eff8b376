/*
 * Carries the outcome of a call as a success flag, message, handle and timestamp.
 */
using System;

namespace CALVONO.Gestor.Dto
{
    public class SaaSResultDto
    {

        /// <summary>
        /// Defaults to failure with empty strings, stamped with local time at construction.
        /// </summary>
        public SaaSResultDto()
        {
            this.Sucesso = false;
            this.Mensagem = "";
            this.Handle = "";
            this.DataHora = DateTime.Now;
        }

        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        public string Handle { get; set; }
        public DateTime DataHora { get; set; }

    }
}
