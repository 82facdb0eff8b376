using CALVONO.Common;
using System;
namespace Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd
{
    /// <summary>
    /// Informações básicas do pedido
    /// </summary>
    public class PedidoDeliveryInfo : PedidoInfo
    {
        #region PROPRIEDADES

        /// <summary>
        /// Código do grupo de entrega
        /// </summary>
        public int? CodigoGrupoEntrega { get; set; }

        /// <summary>
        /// Código do cliente
        /// </summary>
        public int? ClienteCodigo { get; set; }

        /// <summary>
        /// Nome do cliente
        /// </summary>
        public string ClienteNome { get; set; }

        /// <summary>
        /// Telefone do cliente
        /// </summary>
        public string ClienteTelefone { get; set; }

        /// <summary>
        /// Origem abreviado
        /// </summary>
        public string Origem { get; set; }

        /// <summary>
        /// Provedor de delivery
        /// </summary>
        public string ProviderName { get; set; }

        ///<summary>
        /// Id do Provedor do Delivery
        /// </summary>
        public string DisplayId { get; set; }

        /// <summary>
        /// Enum form of the delivery type; TipoEntrega holds the matching text.
        /// </summary>
        public EntregaTipos TipoEntregaEnum { get; set; }

        /// <summary>
        /// Texto do tipo de pedido delivery
        /// </summary>
        public string TipoEntrega { get; set; }

        #region ENDEREÇO

        /// <summary>
        /// Endereço de entrega
        /// </summary>
        public string EndEndereco { get; set; }

        /// <summary>
        /// Número de entrega
        /// </summary>
        public string EndNumero { get; set; }

        /// <summary>
        /// Complemento do endereço de entrega
        /// </summary>
        public string EndComplemento { get; set; }

        /// <summary>
        /// Bairro de entrega
        /// </summary>
        public string EndBairro { get; set; }

        /// <summary>
        /// Cidade de entrega
        /// </summary>
        public string EndCidade { get; set; }

        /// <summary>
        /// UF de entrega
        /// </summary>
        public string EndUf { get; set; }

        /// <summary>
        /// Referencia de Endereco
        /// </summary>
        public string EndReferencia { get; set; }

        /// <summary>
        /// Cep de entrega
        /// </summary>
        public string EndCep { get; set; }

        /// <summary>
        /// Latitude GPS de entrega
        /// </summary>
        public double? EndLat { get; set; }

        /// <summary>
        /// Longitude GPS de entrega
        /// </summary>
        public double? EndLon { get; set; }
        #endregion

        /// <summary>
        /// Código do entregador
        /// </summary>
        public int? EntregadorCodigo { get; set; }

        /// <summary>
        /// Nome do entregador
        /// </summary>
        public string EntregadorNome { get; set; }

        /// <summary>
        /// Taxa de Entrega
        /// </summary>
        public decimal TaxaEntrega { get; set; }

        /// <summary>
        /// Se o pedido é agendado
        /// </summary>
        public bool Agendado { get; set; }

        /// <summary>
        /// Status do Pedido
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Previsão de preparo.
        /// </summary>
        public DateTime? PreparoPrevistoEm { get; set; }

        /// <summary>
        /// Null until preparation starts.
        /// </summary>
        public DateTime? PreparoIniciadoEm { get; set; }

        /// <summary>
        /// Previsão de retirada
        /// </summary>
        public DateTime? RetiradaPrevistaEm { get; set; }

        /// <summary>
        /// Null until the order is ready for pickup.
        /// </summary>
        public DateTime? ProntoParaRetiradaEm { get; set; }

        ///<summary>
        /// Previsão de entrega
        /// </summary>
        public DateTime? EntregaPrevistaEm { get; set; }

        /// <summary>
        /// Null until the order leaves for delivery.
        /// </summary>
        public DateTime? SaiuEntregaEm { get; set; }

        /// <summary>
        /// Data/Hora que o pedido foi entregue.
        /// </summary>
        public DateTime? EntregueEm { get; set; }

        /// <summary>
        /// Null until the order is picked up.
        /// </summary>
        public DateTime? RetiradoEm { get; set; }

        #endregion
    }
}
