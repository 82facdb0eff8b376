using CALVONO.Consumer.Data.Entities;

namespace CALVONO.Consumer.Data.Context
{
    public static class DbSetConfigNfceExtensions
    {
        /// <summary>
        /// Endereço do servidor SAT/MFe (host ou host:porta).
        /// </summary>
        public static string RecuperarCaminhoServidor(CONFIGNFCE config)
            => string.IsNullOrEmpty(config.PORTASERVIDOR) ? config.ENDERECOSERVIDOR : $"{config.ENDERECOSERVIDOR}:{config.PORTASERVIDOR}";
    }
}
