namespace CALVONO.Consumer.Data.Enum
{
    /// <summary>
    /// Data pela qual a pesquisa de notas filtra: a da emissão ou a do pedido.
    /// </summary>
    public enum FiltrarNotasDataEnum
    {
        DataEmissao = 0,
        DataFechamento = 1
    }
}
