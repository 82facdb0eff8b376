namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Classe utilizada somente em <see cref="ITransacaoRepository.Atualizar"/>
    /// </summary>
    public class TefTransacaoStatus
    {
        /// <summary>
        ///     Definir Confirmado ou não
        /// </summary>
        public StatusTransacao Status { get; set; }

        /// <summary>
        ///     Confirmar ou desfazer a transação pendente do PayGo (especificando-a).
        ///     Exemplos de parâmetros:
        ///     932-CONS-CIODIA-PGWEB-TEF-170
        ///     909-CONS-POS-PGWEB-TEF-124
        /// </summary>
        public string ReferenciaTransacaoLocal { get; set; }

        /// <summary>
        ///     Campo utilizado para definir se a atualização deve ser REALIZADA OU DESFEITA
        /// </summary>
        public string TipoConfirmacao { get; set; }
    }
}
