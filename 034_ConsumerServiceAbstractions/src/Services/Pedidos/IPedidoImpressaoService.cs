/*
 * Print job contract: asynchronous select and search, a synchronous pending list, creation (single
 * or combined), authorization, and marking jobs processed or cancelled by print code.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoImpressaoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using System.Threading.Tasks;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IPedidoImpressaoService
    {
        Task<SingleResponse<ImpressaoPedidoDto>> SelecionarAsync(int codImpressao);
        Task<ListResponse<ImpressaoPedidoModel>> PesquisarAsync(PesquisaPedidoParam param);
        /// <summary>
        /// qtd is passed in as the requested count.
        /// </summary>
        ListResponse<ImpressaoPedidoModel> ListarPendentes(int qtd);
        IExecutionResponse Criar(int codPedido, NovaImpressaoParam param);
        IExecutionResponse CriarCombinada(int codPedido, ImpressaoCombinadaParam param);
        IExecutionResponse Autorizar(int codPedido, TiposImpressao tipo);
        /// <summary>
        /// Like Autorizar, but also takes a sequencia number for the same order code and
        /// TiposImpressao.
        /// </summary>
        IExecutionResponse AutorizarSequencia(int codPedido, int sequencia, TiposImpressao tipo);
        IExecutionResponse MarcarComoProcessado(int codImpressao);
        IExecutionResponse MarcarComoCancelado(int codImpressao, string observacao);
    }
}
