using System.Collections.Generic;
using Consumer.CommonObjects.Responses;

namespace Consumer.TefAbstractions
{
    /// <summary>
    /// The contract that every terminal provider implements.
    /// </summary>
    public interface ITefOperacao
    {
        /// <summary>
        /// Tells which provider implementation is running, and lets callers branch on PayGo-only
        /// operations.
        /// </summary>
        TefParceiros Parceiro { get; }

        /// <summary>
        ///     Instala um componente TEF dependendo do tipo Parceiro escolhido, utilize o TefRota para especificar
        /// </summary>
        SingleResponse<int> Instalar();

        /// <summary>
        ///     Realiza Operações Administrativas no SiTef
        ///     * Obtem a janela inicial
        ///     * Obtem a ultima transação via TefFisico
        ///     * Obtem a ultima transação via SiTef
        ///     * Obtem o extrato via SiTef
        /// </summary>
        ExecutionResponse Administrar(TefDefinicoesAdmin def);

        /// <summary>
        ///     Obter dados do TEF para debug
        /// </summary>
        ListResponse<KeyValuePair<string, string>> ObterParametros();

        /// <summary>
        ///     Realiza a transação de pagamento, utilize o ID da transação para resolver itens pendentes
        /// </summary>
        /// <param name="tefDefinicoes"></param>
        SingleResponse<TefRespostaOperacao> Pagar(ITefDefinicoesPagamento tefDefinicoes);

        /// <summary>
        ///     Cancela um pagamento realizado via TEF
        /// </summary>
        SingleResponse<TefRespostaOperacao> CancelarPagamento(TefDefinicoesCancelamento aut);

        /// <summary>
        ///     Resolver Itens como Desfeita ou Confirmada (para utilização no front-end, necessário
        ///     várias configurações, arquitetura e padrões de programação conforme este projeto de:
        ///     .NET Framework 4.6.1, Winf, C#
        /// </summary>
        IExecutionResponse ResolverTransacaoPendente(System.Func<bool> confirmacaoTranBD);

        /// <summary>
        ///     Resolve as transações pendentes. (Apenas PayGo)
        /// </summary>
        IExecutionResponse ListarTransacoes(TefDefinicoesAdmin def);

        /// <summary>
        /// Each Key is meant to be passed as the tipo byte to ImprimirUltimoComprovante.
        /// </summary>
        List<KeyValuePair<string, string>> ListarTiposComprovante();

        /// <summary>
        /// When pontoCaptura and nsuTransacao are left empty, the last receipt is printed and no
        /// specific transaction is chosen.
        /// </summary>
        ExecutionResponse ImprimirUltimoComprovante(TefDefinicoesAdmin def, byte tipo, string pontoCaptura = "",
            string nsuTransacao = "");

        /// <summary>
        /// data is passed as a string, so its format is set by the provider implementation.
        /// </summary>
        ExecutionResponse ImprimirExtratoTransacoes(TefDefinicoesAdmin def, string data);

        /// <summary>
        ///     Resolve as transações pendentes. (Apenas PayGo)
        /// </summary>
        ExecutionResponse ResolverTransacoesPendentes(TefDefinicoesAdmin def);
    }
}
