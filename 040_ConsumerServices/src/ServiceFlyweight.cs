using Consumer.Services.PedidoOnline;

namespace Consumer.Services
{
    /// <summary>
    /// Armazenar dados globalmente
    /// </summary>
    public static class ServiceFlyweight
    {
        /// <summary>
        /// Configurações de pedido online
        /// </summary>
        public static PedidoOnlineSettings PedidoOnlineSettings { get; private set; }

        /// <summary>
        /// Salvar as configurações globalmente
        /// </summary>
        /// <param name="settings"></param>
        public static void Salvar(PedidoOnlineSettings settings)
        {
            // Replaces the global settings for every reader; null is accepted and stored.
            PedidoOnlineSettings = settings;
        }
    }
}
