using System;

namespace Consumer.Abstractions.Commands
{
    /// <summary>
    /// Result of one command run. The timestamps are nullable, so they may be absent when the
    /// command never started or never finished.
    /// </summary>
    public class CommandResponse
    {
        /// <summary>
        /// Data hora de inicio da execução do comando
        /// </summary>
        public DateTime? StartedAt { get; set; }

        /// <summary>
        /// Data e hora de término da execução do comando
        /// </summary>
        public DateTime? FinishedAt { get; set; }

        /// <summary>
        /// Retorna se de fato o comando completou a execução.
        /// Caso seja false, o comando foi abortado em tempo de execução.
        /// </summary>
        public bool HasExited { get; set; }

        /// <summary>
        /// O valor de saída do comando
        /// </summary>
        public int ExitCode { get; set; }

        /// <summary>
        /// Texto de saída do comando
        /// </summary>
        public string Output { get; set; }

        /// <summary>
        /// Saída de erro do comando
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Mensagem com o resultado da execução
        /// </summary>
        public string Message { get; set; }
    }
}
