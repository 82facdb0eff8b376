namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Whether stock data covers all items or only part of them.
    /// </summary>
    public enum TiposEstoque
    {
        EstoqueTotal = 0,
        EstoqueParcial = 1,
        Todos = EstoqueTotal,
    }
}
