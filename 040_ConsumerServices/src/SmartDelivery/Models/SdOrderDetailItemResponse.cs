using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.SmartDelivery.Models
{
    /// <summary>
    /// Classe de modelo de um item na resposta da requisição de detalhes de uma entrega (SdOrderDetailItemResponse)
    /// </summary>
    public class SdOrderDetailItemResponse
    {
        public int itemId { get; set; }

        public string itemName { get; set; }

        public decimal itemQuantity { get; set; }

        public decimal itemPrice { get; set; }

        public List<SdOrderDetailItemResponse> subItens { get; set; }

        /// <summary>
        /// Counts only one level of children: each sub-item adds its own quantity times price, not
        /// its own sub-items. A null list gives 0.
        /// </summary>
        public decimal subItensTotalPrice => subItens?.Sum(s => s.itemQuantity * s.itemPrice) ?? 0m;

        /// <summary>
        /// Example: quantity 2 at 10.00 with sub-items 1 x 3.00 and 2 x 1.50 gives 20.00 + 6.00 =
        /// 26.00.
        /// </summary>
        public decimal itemTotalPrice => (itemQuantity * itemPrice) + subItensTotalPrice;

        /// <summary>
        /// Converte um item de pedido do banco de dados para um modelo.
        /// </summary>
        /// <returns>A classe de modelo de resposta</returns>
        public static SdOrderDetailItemResponse ConvertFrom(ITENSPEDIDO itemPedidoDb)
        {
            // Missing unit price or quantity becomes 0, so the item still converts but adds
            // nothing to the totals.
            return new SdOrderDetailItemResponse
            {
                itemId = itemPedidoDb.CODIGO,
                itemName = itemPedidoDb.NOMEPRODUTO,
                itemPrice = itemPedidoDb.VALORUNITARIO.GetValueOrDefault(),
                itemQuantity = itemPedidoDb.QUANTIDADE.GetValueOrDefault(),
                subItens = ConvertFromList(itemPedidoDb.ITENSPEDIDOFILHOS.Listar())
            };
        }

        /// <summary>
        /// Converte uma lista de itens para uma lista de models
        /// </summary>
        public static List<SdOrderDetailItemResponse> ConvertFromList(IEnumerable<ITENSPEDIDO> itensPedido)
        {
            // Converts each child through ConvertFrom, so the tree is walked recursively to any
            // depth; an empty input gives an empty list, not null.
            var retorno = new List<SdOrderDetailItemResponse>();

            foreach(var item in itensPedido)
            {
                retorno.Add(ConvertFrom(item));
            }

            return retorno;

        }
    }
}
