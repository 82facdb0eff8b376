namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Parametros adicionais enviados ao realizar PAGAMENTO
    /// </summary>
    public interface ITefParametrosAdicionais
    {
        /// <summary>
        ///     Gerar excecao (Util Para testar fluxo de erro)
        /// </summary>
        bool GerarExcecaoAposCriarTransacao { get; set; }

        /// <summary>
        ///     Qual adquirente será utilizada
        /// </summary>
        string Adquirente { get; set; }
    }
}
