namespace Consumer.Impressao
{
    /// <summary>
    /// A receipt built as a list of items; Renderizar hands them to a content in order.
    /// </summary>
    public interface ICupom
    {
        CupomSettings Settings { get; }
        void Renderizar(IConteudoImpressao conteudo);
    }
}
