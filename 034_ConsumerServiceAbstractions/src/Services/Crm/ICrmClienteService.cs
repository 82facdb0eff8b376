/*
 * Handles CRM client records keyed by int codCliente: search by a parameter object or by an
 * Intervalo<DateTime> period, count by CrmSegmentos, select, save and delete, plus updates fed by
 * payload types from the Filas namespace. Reads return ListResponse or SingleResponse wrappers,
 * and updates return IExecutionResponse.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm.Clientes;
using Consumer.ServiceAbstractions.Services.Crm.Segmentos;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Crm
{
    public interface ICrmClienteService
    {
        ListResponse<CrmClienteModel> Pesquisar(PesquisaClienteCrmParam param);
        ListResponse<CrmClienteModel> PesquisarMensagensSemPedido(Intervalo<System.DateTime> intervalo);
        ListResponse<CrmClienteModel> PesquisarPedidosFinalizados(Intervalo<System.DateTime> intervalo);
        SingleResponse<int?> ContarPorSegmento(CrmSegmentos segmento);
        SingleResponse<CrmClienteDto> Selecionar(int codCliente);
        SingleResponse<int?> Salvar(CrmClienteDto dto);
        IExecutionResponse Excluir(int codCliente);
        IExecutionResponse AtualizarMensagem(int codCliente, Filas.InfoCrmNovaMensagem fila);
        IExecutionResponse AtualizarPedido(Filas.InfoCrmNovoPedido fila);
        IExecutionResponse AtualizarEnvioMensagem(int codCliente, bool permitir);
        /// <summary>
        /// Returns bool?, so the wrapped value may be null as well as true or false.
        /// </summary>
        SingleResponse<bool?> PermiteEnviarMensagem(int codCliente);        
    }
}
