namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    /// <summary>
    /// Configurações gerais de Mapa
    /// </summary>
    public class MapaConfig
    {
        /// <summary>
        /// Chave de API do Google Api
        /// </summary>
        public string ChaveGoogle { get; set; }
    }
}
