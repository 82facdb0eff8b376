namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Classe que possui campos para enviar parametros adicionais ao realizar PAGAMENTO *
    /// </summary>
    public class TefParametrosAdicionais : ITefParametrosAdicionais
    {
        /// <summary>
        ///     Qual adquirente será utilizada para débito no PayGo
        ///     Caso seja vazio, o adquirente será definido conforme a bandeira detectada no cartão
        /// </summary>
        public string Adquirente { get; set; }

        /// <summary>
        ///     Gerar excecao (Util Para testar fluxo de erro)
        /// </summary>
        public bool GerarExcecaoAposCriarTransacao { get; set; } = false;
    }
}
