using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services.IntegrationOrder;
using DeliveryIntegration.Domain.Models;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Serviço para gerenciar eventos de pedidos da plataforma OpenDelivery.
    /// </summary>
    public interface IIntegrationOrderService
    {
        /// <summary>
        /// Recebe os eventos da plataforma OpenDelivery.
        /// </summary>
        /// <param name="providerId">Chave do provider</param>
        /// <returns></returns>
        Task<List<EventoModel>> ReceberEventos(int providerId, OpenDeliveryOriginProvider? openDeliveryProvider = null);

        /// <summary>
        /// Confirma um pedido da plataforma.
        /// </summary>
        /// <param name="orderIntegrationId">Chave do pedido na tabela OrderIntegration</param>
        /// <param name="orderLocalId">Chave do pedido local na tabela Pedidos</param>
        /// <param name="localUserId">Chave do usuario da loja responsável pela confirmação</param>
        /// <param name="machine">Máquina em que o pedido foi confirmado</param>
        /// <returns></returns>
        Task<StatusChangeResult> ConfirmarPedido(int orderIntegrationId, int? orderLocalId, int localUserId, string machine);
        /// <summary>
        /// Altera o status de um pedido da plataforma.
        /// </summary>
        /// <param name="status">Status para alterar o pedido</param>
        /// <param name="orderIntegrationId">Chave na tabela OrderIntegration do pedido</param>
        /// <returns></returns>
        Task<bool> AlterarStatusPedido(OrderStatus status, int orderIntegrationId);

        /// <summary>
        /// Same as AlterarStatusPedido, but returns a StatusChangeResult instead of a bool, so
        /// callers can inspect the outcome.
        /// </summary>
        Task<StatusChangeResult> AlterarStatusPedidoComResultado(OrderStatus status, int orderIntegrationId);

        /// <summary>
        /// Cancela um pedido da plataforma.
        /// </summary>
        /// <param name="orderIntegrationId">Chave do pedido na tabela OrderIntegration</param>
        /// <param name="param">Parâmetros da solicitação de cancelamento</param>
        /// <returns></returns>
        Task<bool> SolicitarCancelamentoPedido(int orderIntegrationId, SolicitacaoCancelamentoParam param);
        /// <summary>
        /// Aceita o cancelamento de um pedido da plataforma
        /// </summary>
        /// <param name="orderIntegrationId">Chave do pedido na tabela OrderIntegration</param>
        /// <returns></returns>
        Task<bool> AceitarCancelamentoPedido(int orderIntegrationId);
        /// <summary>
        /// Nega o cancelamento de um pedido da plataforma.
        /// </summary>
        /// <param name="orderIntegrationId">Chave do pedido na tabela OrderIntegration</param>
        /// <returns></returns>
        Task<bool> NegarCancelamentoPedido(int orderIntegrationId);
        /// <summary>
        /// Lista de códigos de cancelamento aceitos pela plataforma
        /// </summary>
        /// <param name="orderIntegrationId">Chave do pedido na tabela OrderIntegration</param>
        /// <returns></returns>
        Task<List<CancellationType>> ListaCodigosCancelamentos(int orderIntegrationId);
        /// <summary>
        /// Retorna os detalhes da liberação de entrega parceira de uma loja a partir das coordenadas.
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="latitude">Latitude no formato decimal</param>
        /// <param name="longitude">Longitude no formato decimal</param>
        /// <returns></returns>
        Task<LiberacaoDeliveryModel> ObterLiberacaoDelivery(OrderOriginProvider provider, double latitude, double longitude);
        /// <summary>
        /// Overload that works from a local order rather than coordinates. Pass
        /// openDeliveryOriginProvider to choose the specific OpenDelivery provider.
        /// </summary>
        Task<LiberacaoDeliveryModel> ObterLiberacaoDelivery(OrderOriginProvider provider, int localOrderId, OpenDeliveryOriginProvider? openDeliveryOriginProvider = null);
        /// <summary>
        /// Solicita entrega de um pedido da plataforma.
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="order">Objeto com detalhes do pedido que será entregue</param>
        /// <param name="log">Propriedade que indica se deve registrar consumo.</param>
        /// <returns></returns>
        Task<RetornoSolicitacaoDeliveryModel> SolicitarEntregaDelivery(OrderOriginProvider provider, PedidoEntregaModel order, LogSobDemandaModel log);

        /// <summary>
        /// Solicita um entregador para um determinado pedido
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave do pedido que terá o entregador solicitado</param>
        /// <param name="localUserId">Chave do user para saber quem solicitou</param>
        /// <param name="formaPagamento">Forma de pagamento para o entregador</param>
        /// <param name="log">Propriedade que indica se deve registrar consumo.</param>
        /// <returns></returns>
        Task<RetornoSolicitacaoDeliveryModel> SolicitarEntregador(OrderOriginProvider provider, int localOrderId, int localUserId, FormaPagamentoEntrega formaPagamento = null, LogSobDemandaModel log = null, OpenDeliveryOriginProvider? openDeliveryOriginProvider = null);
        /// <summary>
        /// Cancela um entregador solicitado para um determinado pedido
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave do pedido que terá o entregador cancelado</param>
        /// <param name="openDeliveryOriginProvider"></param>
        /// <returns></returns>
        Task<bool> CancelarEntregador(OrderOriginProvider provider, int localOrderId, OpenDeliveryOriginProvider? openDeliveryOriginProvider = null);
        /// <summary>
        /// Busca os detalhes de acompanhamento de um entregador
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave do pedido que terá o entregador acompanhado</param>
        /// <returns></returns>
        Task<RastreamentoPedidoResponseModel> RastrearPedido(OrderOriginProvider provider, int localOrderId);
        /// <summary>
        /// Aceitar a solicitação de alteração de endereço do pedido informado.
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave do pedido que terá o endereço alterado</param>
        /// <returns>True se aceitou, senao false.</returns>
        Task<bool> AceitarAlteracaoEnderecoEntrega(OrderOriginProvider provider, int localOrderId);
        /// <summary>
        /// Solicitar a alteração do endereço do pedido e retorna estado da operação.
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave do pedido que terá o endereço alterado</param>
        /// <param name="enderecoEntrega">Model do tipo json para preenchimento de informações.</param>
        /// <returns>True se houve sucesso, caso contrário false.</returns>
        Task<bool> SolicitarAlteracaoEnderecoEntrega(OrderOriginProvider provider, int localOrderId, EnderecoEntrega enderecoEntrega);
        /// <summary>
        /// Rejeitar a solicitação de alteração de endereço do pedido informado.
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave do pedido que terá o endereço alterado</param>
        /// <returns>True se rejeitou, senao false.</returns>
        Task<bool> RejeitarAlteracaoEnderecoEntrega(OrderOriginProvider provider, int localOrderId);
        /// <summary>
        /// Confirma um endereço externo de pedido.
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave que será utilizada para identificar o pedido local</param>
        /// <returns></returns>
        Task<bool> ConfirmarEnderecoUsuario(OrderOriginProvider provider, int localOrderId);
        /// <summary>
        /// Retorna as informações sobre a entrega segura atrelada ao pedido.
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave que será utilizada para identificar o pedido local</param>
        /// <returns></returns>
        Task<EntregaSeguraModel> ObterEntregaSegura(OrderOriginProvider provider, int localOrderId);
        /// <summary>
        /// Retorna os dados de endereço do delivery para impressão
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave que será utilizada para identificar o pedido local</param>
        /// <param name="isEnderecoAnterior">Chave que determina se é um endereço já atualizado pela plataforma delivery</param>
        /// <returns></returns>
        Task<EnderecoEntrega> ObterDadosEnderecoEntrega(OrderOriginProvider provider, int localOrderId, bool isEnderecoAnterior);
        /// <summary>
        /// Atualiza o campo ORDERINTEGRATION.STATUSORDERINTEGRATION com o status escolhido.
        /// </summary>
        /// <param name="localOrderId">Chave do OrderIntegration quem será atualizado</param>
        /// <param name="statusOrderIntegration">Status desejado para a integração</param>
        void UpdateOrderIntegrationStatus(int localOrderId, StatusOrderIntegration statusOrderIntegration);
        /// <summary>
        /// Solicita o status da integração do pedido
        /// </summary>
        /// <param name="localOrderId">Chave do OrderIntegration quem será atualizado</param>
        /// <returns></returns>
        StatusOrderIntegration GetStatusOrderIntegration(int localOrderId);
        /// <summary>
        /// Retorna o campo ORDERINTEGRATION da integração do pedido
        /// </summary>
        /// <param name="localOrderId">Chave do OrderIntegration quem será retornado</param>
        /// <returns></returns>
        OrderIntegration GetOrderIntegration(int localOrderId);
        /// <summary>
        /// Retorna o último eventos da integração do pedido
        /// </summary>
        /// <param name="localOrderId">Chave do OrderIntegration quem será atualizado</param>
        /// <param name="statusOrderIntegration">Status da integração que será exibido na resposta</param>
        /// <returns></returns>
        OrderIntegrationEvents GetOrderIntegrationEvents(int localOrderId, StatusOrderIntegration statusOrderIntegration);
        /// <summary>
        /// Informa o restaurante que o preparo do pedido foi iniciado.
        /// </summary>
        /// <param name="provider">Provedor que será utilizado para realizar a consulta</param>
        /// <param name="localOrderId">Chave do OrderIntegration quem será atualizado</param>
        /// <returns></returns>
        Task<bool> InformarInicioPreparoPedido(OrderOriginProvider provider, int localOrderId);
        /// <summary>
        /// Envia os detalhes do pedido para a plataforma aqui será encaminhada a impressão de cupom do cliente, o filtro de itens sem coz e voucher e envio de troco informado pelo cliente caso seja dinheiro
        /// </summary>
        /// <param name="status">Status do pedido que será atualizado</param>
        /// <param name="orderIntegrationId">Chave do evento na tabela orderintegration</param>
        /// <returns></returns>
        Task<bool> EnviarDetalhesPedido(OrderStatus status, int orderIntegrationId);
    }
}
