namespace Consumer.ServiceAbstractions.RepositoriesCmd.DHCmd
{
    /// <summary>
    /// Online menu provider id and name.
    /// </summary>
    public class ProviderIdInfo
    {
        /// <summary>
        /// Código do provedor de menu online.
        /// </summary>
        public short Id { get; set; }

        /// <summary>
        /// Nome do provedor de menu online.
        /// </summary>
        public string Name { get; set; }
    }
}
