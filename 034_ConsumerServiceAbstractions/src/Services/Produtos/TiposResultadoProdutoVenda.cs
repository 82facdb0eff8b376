namespace Consumer.ServiceAbstractions.Services.Produtos
{
    /// <summary>
    /// Lista principal, se tem e secundaria, ou somente secundaria
    /// </summary>
    public enum TiposResultadoProdutoVenda
    {
        /// <summary>
        /// Primario is 0 and Secundario is 1.
        /// </summary>
        Primario = 0, Secundario
    }
}
