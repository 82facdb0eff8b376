using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Fiscal.NFComumModels;

namespace Consumer.ServiceAbstractions.Services.Fiscal
{
    /// <summary>
    /// Define funções comuns aos serviços de emissão de notas fiscais
    /// </summary>
    public interface INFComumService
    {
        /// <summary>
        /// Checks one order before a fiscal note is issued.
        /// </summary>
        SingleResponse<bool> VerificarEmissaoNotaValida(int codPedido);
        ListResponse<GrupoItemPedidoViewModel> SelecionarGrupamentoItens(int codPedido);
        SingleResponse<bool?> ValidarPagamentoEmissao(int codPedido);
        /// <summary>
        /// Nullable count of the notes waiting to be issued.
        /// </summary>
        SingleResponse<int?> PesquisarQtdeNotasEmitir();
    }
}
