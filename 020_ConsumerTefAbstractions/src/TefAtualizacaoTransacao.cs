/*
 * Pairs the current and original status of one transaction as the single argument for
 * ITransacaoRepository.Atualizar.
 */
namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Classe utilizada somente em <see cref="ITransacaoRepository.Atualizar"/>
    /// </summary>
    public class TefAtualizacaoTransacao
    {
        public TefTransacaoStatus TranAtual { get; set; }

        public TefTransacaoStatus TranOriginal { get; set; }

        /// <summary>
        /// Only TranAtual is created here; TranOriginal stays null until the caller sets it.
        /// </summary>
        public TefAtualizacaoTransacao()
        {
            TranAtual = new TefTransacaoStatus();
        }
    }
}
