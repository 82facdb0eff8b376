using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    /// <summary>
    /// Define funções vinculadas ao serviço de pagamentos
    /// </summary>
    public interface IPagamentoService
    {
        /// <summary>
        /// Returns an unsaved DTO for a new payment.
        /// </summary>
        SingleResponse<PagamentoDto> Novo();

        SingleResponse<PagamentoDto> Selecionar(int codPagamento);

        SingleResponse<PagamentoDto> Salvar(PagamentoDto dto);

        IExecutionResponse Excluir(int codPagamento,
            ExclusaoPagamentoParam param);

        IExecutionResponse ExcluirPedido(int codPedido,
            ExclusaoPagamentoParam param);

        /// <summary>
        /// When apenasAtivos is false, inactive payments are included too.
        /// </summary>
        ListResponse<PagamentoDto> ListarPedido(int codPedido, bool apenasAtivos);

        /// <summary>
        /// Checks the order's payment set as a whole, not one payment.
        /// </summary>
        IExecutionResponse ValidarPagamentos(int codPedido);

        SingleResponse<decimal> SomarPagamentoPedido(int codPedido);

        /// <summary>
        /// Seleciona a lista de códigos do pagamentos vínculados a um pedido
        /// </summary>
        /// <param name="codPedido">Código do pedido</param>
        /// <param name="apenasAtivos">Flag que diz se somente os registros ativos deverão ser considerados</param>
        ListResponse<int> SelecionarCodigosPedido(int codPedido, bool apenasAtivos);

        /// <summary>
        /// Realiza a transferência dos pagamentos da origem para o destino
        /// </summary>
        IExecutionResponse TransferirPedido(int codPedidoOrigem, int codPedidoDestino);

        /// <summary>
        /// Lista os pagamentos realizados para o pedido, consolidados por forma e operadora
        /// </summary>
        /// <param name="codPedido">Código do pedido</param>
        ListResponse<PedidoPagamentoVisaoModel> SelecionarListaResumo(int codPedido);

        /// <summary>
        /// Lista a visão dos pagamentos lançados para o pedido informado
        /// </summary>
        /// <param name="codPedido">Código do pedido</param>
        ListResponse<PagamentoVisaoModel> SelecionarVisao(int codPedido);

        /// <summary>
        /// Verifica se o caixa pertinente ao pedido está aberto
        /// </summary>
        SingleResponse<bool> VerificarCaixaAbertoPedido(int codPedido);
    }
}
