/*
 * Builds the flat detail view of one delivery order from a PEDIDOS entity and its related
 * CONTATOS, PEDIDOORIGEM, DELIVERY and CONTATOSCOLABORADOR entities. ConvertFrom copies the values
 * across and does no pricing calculation of its own.
 */
using CALVONO.Consumer.Data.Entities;
using System;

namespace Consumer.Services.SmartDelivery.Models
{
    /// <summary>
    /// Classe de modelo da resposta da requisição de detalhes de uma entrega (SdOrderDetailResponse)
    /// </summary>
    public class SdOrderDetailResponse
    {
        public int orderId { get; set; }

        public string orderCustomerName { get; set; }

        public string orderCustomerPhone { get; set; }
        
        public string orderCustomerEmail { get; set; }

        /// <summary>
        /// Joins ENDERECO, NUMERO and BAIRRO with ", ", for example "Rua A, 10, Centro".
        /// </summary>
        public string orderAddress { get; set; }

        public string orderOrigin { get; set; }

        /// <summary>
        /// Missing coordinates become 0 through GetValueOrDefault, not null.
        /// </summary>
        public double lat { get; set; }

        public double lng { get; set; }

        public string orderDeliveryMan { get; set; }

        public DateTime orderCreatedDateTime { get; set; }

        public DateTime? orderPreparationDateTime { get; set; }

        public DateTime? orderPreparationLimitDateTime { get; set; }

        public DateTime? orderDispatchDateTime { get; set; }

        public DateTime? orderDispatchLimitDateTime { get; set; }

        public DateTime? orderDeliveryDateTime { get; set; }

        public DateTime? orderDeliveryLimitDateTime { get; set; }

        /// <summary>
        /// Taken from VALORTOTALITENS, and 0 when that value is null.
        /// </summary>
        public decimal orderSubtotalPrice { get; set; }

        public decimal orderDeliveryFee { get; set; }

        /// <summary>
        /// Copied from the entity's ValorFinal; nothing here checks that the subtotal plus the fee
        /// equals this total.
        /// </summary>
        public decimal orderTotalPrice { get; set; }

        /// <summary>
        /// Converte um pedido do banco de dados para um modelo.
        /// </summary>
        /// <returns>A classe de modelo de resposta</returns>
        public static SdOrderDetailResponse ConvertFrom(PEDIDOS pedidoDb)
        {
            // The contact and delivery-man fields use ?., so a missing CONTATOS or
            // CONTATOSCOLABORADOR gives null strings. PEDIDOORIGEM, DELIVERY and
            // DELIVERY.ENDERECODB are dereferenced directly and must be loaded, or the conversion
            // throws.
            var model = new SdOrderDetailResponse
            {
                orderId = pedidoDb.CODIGO,
                orderCreatedDateTime = pedidoDb.DATAABERTURA,
                orderCustomerName = pedidoDb.CONTATOS?.NOME,
                orderCustomerEmail = pedidoDb.CONTATOS?.EMAIL,
                orderCustomerPhone = pedidoDb.CONTATOS?.FONEPRINCIPAL,
                orderOrigin = pedidoDb.PEDIDOORIGEM.DESCRICAO,
                orderAddress = $"{pedidoDb.DELIVERY.ENDERECO}, {pedidoDb.DELIVERY.NUMERO}, {pedidoDb.DELIVERY.BAIRRO}",
                lat = pedidoDb.DELIVERY.ENDERECODB.LAT.GetValueOrDefault(),
                lng = pedidoDb.DELIVERY.ENDERECODB.LON.GetValueOrDefault(),
                orderDeliveryMan = pedidoDb.CONTATOSCOLABORADOR?.NomeTelefone,
                orderDeliveryDateTime = pedidoDb.DELIVERY.ENTREGUEEM,
                orderDeliveryLimitDateTime = pedidoDb.DELIVERY.ENTREGAPREVISTAEM,
                orderDispatchDateTime = pedidoDb.DELIVERY.SAIUENTREGAEM,
                orderDispatchLimitDateTime = null, // não tem no banco ainda
                orderPreparationDateTime = pedidoDb.DELIVERY.PREPAROINICIADOEM,
                orderPreparationLimitDateTime = pedidoDb.DELIVERY.PREPAROPREVISTOEM,
                orderDeliveryFee = pedidoDb.VALORENTREGA,
                orderSubtotalPrice = pedidoDb.VALORTOTALITENS.GetValueOrDefault(),
                orderTotalPrice = pedidoDb.ValorFinal,
            };

            return model;
        }
    }
}
