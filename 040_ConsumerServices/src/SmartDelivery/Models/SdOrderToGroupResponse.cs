using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.SmartDelivery.Models
{
    /// <summary>
    /// Classe de modelo da resposta da requisição de pedidos de um agrupamento (SdOrderToGroupResponse)
    /// </summary>
    public class SdOrderToGroupResponse
    {
        public int orderId { get; set; }

        public string orderCustomerName { get; set; }

        public string orderAddress { get; set; }

        public double lat { get; set; }

        public double lng { get; set; }

        public DateTime orderCreatedDateTime { get; set; }

        /// <summary>
        /// Converte um pedido do banco de dados para um modelo.
        /// </summary>
        /// <returns>A classe de modelo de resposta</returns>
        public static SdOrderToGroupResponse ConvertFrom(PEDIDOS pedidoDb)
        {
            // Unlike the detail model, CONTATOS is dereferenced without a null check, so every
            // order passed in needs a contact.
            var model = new SdOrderToGroupResponse
            {
                orderId = pedidoDb.CODIGO,
                orderCreatedDateTime = pedidoDb.DATAABERTURA,
                orderCustomerName = pedidoDb.CONTATOS.NOME,
                orderAddress = $"{pedidoDb.DELIVERY.ENDERECO}, {pedidoDb.DELIVERY.NUMERO}, {pedidoDb.DELIVERY.BAIRRO}",
                lat = pedidoDb.DELIVERY.ENDERECODB.LAT.GetValueOrDefault(),
                lng = pedidoDb.DELIVERY.ENDERECODB.LON.GetValueOrDefault()
            };

            return model;
        }

        /// <summary>
        /// Converte uma lista de entidades para uma lista de modelos
        /// </summary>
        /// <param name="pedidosDb"> Lista de entidades </param>
        /// <returns>Uma nova lista de modelos</returns>
        public static List<SdOrderToGroupResponse> ConvertFromList(IQueryable<PEDIDOS> pedidosDb) 
        {
            var list = new List<SdOrderToGroupResponse>();
            // Runs the query once and materialises it before converting, so navigation reads
            // happen on loaded entities.
            foreach (var item in pedidosDb.ToList()) 
            {
                list.Add(ConvertFrom(item));
            }
            return list;
        }
    }
}
