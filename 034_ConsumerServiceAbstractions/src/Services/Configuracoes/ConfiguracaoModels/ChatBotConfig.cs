/*
 * Holds the chat bot settings: feature choice, audio transcription, the assistant token, id and
 * model, product template and flags for what data may be sent. Every member is a plain
 * auto-property, so any rules tying them together are applied elsewhere.
 */
using Consumer.ServiceAbstractions.Services.ChatBots;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class ChatBotConfig
    {
        /// <summary>
        /// Nullable, so null means no feature has been chosen yet.
        /// </summary>
        public FuncionalidadesChatBot? Funcionalidade { get; set; }
        public bool TranscreverAudio { get; set; }
        public string ModeloTranscricaoAudio { get; set; }
        public bool ChatGptAtivo { get; set; }
        /// <summary>
        /// Stored as a plain string.
        /// </summary>
        public string ChatGptToken { get; set; }
        public string ChatGptIdAssistente { get; set; }
        public string ChatGptModelo { get; set; }
        public string ProductTemplate { get; set; }
        public bool ChatBotConectouWhatsWeb { get; set; }
        /// <summary>
        /// The three Permite flags are separate switches with no check between them.
        /// </summary>
        public bool PermiteEnviarInfoRestaurante { get; set; }
        public bool PermiteEnviarInfoProdutos { get; set; }
        public bool PermiteEnviarPromptDefault { get; set; }
    }
}
