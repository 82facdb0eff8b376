namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     'CancelarAutomaticamente'
    ///         será"Desfazida" automaticamente e jogada para o estorno.
    ///     'ConfirmarAutomaticamente'
    ///         será "Confirmada" automaticamente pela automação.
    ///     'ExibirConfirmacao'
    ///         Exibirá uma mensagem na tela para a operadora realizar a escolha
    /// </summary>
    public enum OpcoesTransacaoPendente
    {
        /// <summary>
        /// This enum has no explicit values, so the stored numbers are 0 to 2 by order, and
        /// reordering the members changes what saved settings mean.
        /// </summary>
        CancelarAutomaticamente,
        ConfirmarAutomaticamente,
        ExibirConfirmacao
    }
}
