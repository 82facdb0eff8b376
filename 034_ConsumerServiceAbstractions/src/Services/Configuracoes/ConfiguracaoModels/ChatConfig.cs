namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    /// <summary>
    /// Configuração do Chat do CRM
    /// </summary>
    public class ChatConfig
    {
        /// <summary>
        /// Only flag for the CRM chat; false by default.
        /// </summary>
        public bool Ativo { get; set; }
    }
}
