using Consumer.CommonObjects.Responses;

namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Permite utilizar de diferentes bases de dados a utilizada em __BancosLib.FB
    /// </summary>
    public interface ITransacaoRepository
    {
        /// <summary>
        /// Serve para ConfirmarTransacao() e obterTransacaoConfirmacao(NSU, PontoCaptura);
        /// </summary>
        /// <param name="pontoCaptura"></param>
        /// <param name="codigoAutorizacao"></param>
        /// <returns></returns>
        SingleResponse<TefTransacao> Selecionar(string pontoCaptura, string codigoAutorizacao);

        /// <summary>
        ///     Lista transações pendentes, utilizado ao reiniciar o software.
        ///     Incluir a coluna 'IDTransacao' obrigatoriamente.
        /// </summary>
        ListResponse<TefTransacao> ListarPendentes(string pontoCaptura);

        /// <summary>
        ///     Realiza a inserção de uma transação na tabela de dados do cliente
        ///     *Os dados do parceiro são fechados no __TefLib*
        /// </summary>
        SingleResponse<long> Inserir(TefTransacao model);

        /// <summary>
        /// Changes one transaction of the given capture point from TranOriginal to TranAtual, which
        /// is why TranAtual is created by the constructor of the update object.
        /// </summary>
        IExecutionResponse Atualizar(string pontoCaptura, TefAtualizacaoTransacao atualizacao);

        /// <summary>
        ///     Acessa a tabela Pagamentos de uma Transacao informando seu ID da tabela TransacoesTEF
        /// </summary>
        SingleResponse<int> RegistrarPagamento(long idTransacao, ITefDefinicoesPagamento pgto);

        /// <summary>
        ///     Consulta a ultima transação cadastrada no AXIS
        /// </summary>
        SingleResponse<TefTransacao> SelecionarUltimaTransacaoVenda(string pontoCaptura);
        /// <summary>
        /// This method returns a list because an NSU may match more than one row.
        /// </summary>
        ListResponse<TefTransacao> SelecionarTransacaoVenda(string pontoCaptura,string nsutransacao);
        /// <summary>
        /// This method returns only one row for the same pair of arguments.
        /// </summary>
        SingleResponse<TefTransacao> SelecionarTransacao(string pontoCaptura, string nsutransacao);

        /// <summary>
        /// Updates by capture point alone, with no transaction key, so it can touch every sale of
        /// that station.
        /// </summary>
        IExecutionResponse AtualizarPontoCapturaVenda(string pontoCaptura);

    }
}
