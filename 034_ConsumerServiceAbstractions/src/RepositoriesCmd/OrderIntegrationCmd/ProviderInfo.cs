namespace Consumer.ServiceAbstractions.RepositoriesCmd.OrderIntegrationCmd
{
    /// <summary>
    /// Informações do provider
    /// </summary>
    public class ProviderInfo
    {
        /// <summary>
        /// Código do provider
        /// </summary>
        public short ProviderID { get; set; }
    }
}
