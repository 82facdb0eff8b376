/*
 * Holds the second receipt message, read from CONFIG.MENSAGEMCUPOM2 by ConfigService.
 */
namespace Consumer.Services.Config
{
    public class ConfigMensagensCupom
    {
        public string Mensagem2 { get; set; }
    }
}
