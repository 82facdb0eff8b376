/*
 * Delivery contract per order: select and create records, link or unlink a customer and an
 * address, check the fee asynchronously, update status, type, notes and schedule, validate editing
 * and finishing, and list integrated orders.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using CALVONO.Common;
using System;
using System.Threading.Tasks;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IDeliveryService
    {
        SingleResponse<DeliveryDto> Selecionar(int codPedido);

        IExecutionResponse Criar(int codigo);

        IExecutionResponse VincularCliente(int codPedido, int codCliente);

        IExecutionResponse DesvincularCliente(int codPedido);

        IExecutionResponse VincularEndereco(int codPedido, int codEndereco);

        /// <summary>
        /// The only asynchronous member; forcarAtualizacao is a caller-chosen flag passed alongside
        /// the order and address codes.
        /// </summary>
        Task<SingleResponse<VerificacaoTaxaModel>> VerificarTaxaEntregaAsync(int codPedido, int codEndereco, bool forcarAtualizacao);

        IExecutionResponse AtualizarStatus(int codPedido, AtualizacaoStatusParam param);

        IExecutionResponse AtualizarTipoEntrega(int codPedido, EntregaTipos tipo);

        IExecutionResponse AtualizarObservacao(int codPedido, string observacao);

        /// <summary>
        /// datahora is nullable, so the signature accepts null as an argument.
        /// </summary>
        IExecutionResponse AtualizarAgendamento(int codPedido, DateTime? datahora);

        IExecutionResponse ValidarEdicao(int codPedido);

        IExecutionResponse ValidarFinalizacao(int codPedido);

        IExecutionResponse AtribuirValorTaxaEntrega(int codPedido);

        /// <summary>
        /// Takes no arguments and returns PedidoAppEntregadorModel items.
        /// </summary>
        ListResponse<PedidoAppEntregadorModel> ListarPedidosIntegrados();
    }
}
