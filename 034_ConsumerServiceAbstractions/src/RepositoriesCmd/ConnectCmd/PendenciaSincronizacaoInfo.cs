namespace Consumer.ServiceAbstractions.RepositoriesCmd.ConnectCmd
{
    /// <summary>
    /// Pendencia de sincronização
    /// </summary>
    public class PendenciaSincronizacaoInfo
    {
        /// <summary>
        /// Tabela a sincronizar
        /// </summary>
        public string Tabela { get; set; }

        /// <summary>
        /// Quantidade pendente
        /// </summary>
        public int QuantidadePendente { get; set; }
    }
}
