namespace Consumer.TefAbstractions
{
    /// <summary>
    /// CodigoRetorno is 0 only on success, so a new instance reads as success until it is set.
    /// </summary>
    public class TefRetornoTransacao
    {
        /// <summary>
        ///     O valor 0 sempre sera Sucesso
        ///     Caso seja diferente de 0 refere um erro
        /// </summary>
        public int CodigoRetorno { get; set; }

        /// <summary>
        ///     Mensagens de erros quando PayGo tiver falhas internas:
        ///     Ex: Time-out
        /// </summary>
        public string Mensagem { get; set; }

        /// <summary>
        ///     Mensagens de erros da Aplicação PayGo Integrado:
        ///     Ex: Arquivo não localizado, etc
        /// </summary>
        public string MensagemComplementar { get; set; }
    }
}
