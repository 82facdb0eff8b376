/*
 * Holds CRM progress: last client processed, calculation days and two check times.
 */
using System;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class CrmConfig
    {
        public int? UltimoClienteProcessado { get; set; }
        public int? DiasCalculo { get; set; }
        /// <summary>
        /// Non-nullable, so it reads as DateTime.MinValue until it is set.
        /// </summary>
        public DateTime UltimaVerificacaoAvaliacaoEm { get; set; }
        public DateTime UltimaVerificacaoRecuperacaoEm { get; set; }
    }
}
