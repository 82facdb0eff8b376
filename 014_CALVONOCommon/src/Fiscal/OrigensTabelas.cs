namespace CALVONO.Common.Modelos
{
    /// <summary>
    /// Table a fiscal query reads from (the Origem of a query).
    /// </summary>
    public enum OrigensTabelas
    {
        NFeNFCe
    }
}
