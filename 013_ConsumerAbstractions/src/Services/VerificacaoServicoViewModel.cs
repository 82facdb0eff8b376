namespace Consumer.Abstractions.Services
{
    /// <summary>
    /// Representa um modelo de resposta para verificação de instalação e execução de serviço
    /// </summary>
    public class VerificacaoServicoViewModel
    {
        /// <summary>
        /// Retorna se o serviço existe
        /// </summary>
        public bool Existe { get; set; }

        /// <summary>
        /// Retorna se o serviço existe e está em execução
        /// </summary>
        public bool EmExecucao { get; set; }
    }
}
