/*
 * Builds display lines for an order's items and their nested sub-items, each written as
 * "{quantity}x {name}" and joined with "<br />". ConvertFrom and ConvertFromList call each other
 * recursively. A call without a parent makes a top-level line plus a combined description of that
 * item's children. A call with a parent makes a child line whose quantity is scaled by the
 * parent's quantity.
 */
using Consumer.Resources.Mobile.SmartDelivery.ViewModel;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel
{
    public class SdOrderDetailItemViewModel
    {
        public string itemDescription { get; set; }
        public string itemTotalPrice { get; set; }
        public string itemChildrenDescription { get; set; }

        public static SdOrderDetailItemViewModel ConvertFrom(global::Consumer.Services.SmartDelivery.Models.SdOrderDetailItemResponse itemPedidoResponse, global::Consumer.Services.SmartDelivery.Models.SdOrderDetailItemResponse pai = null)
        {
            if (pai == null)
            {
                return new SdOrderDetailItemViewModel()
                {
                    itemDescription = string.Format("{0}x {1}", itemPedidoResponse.itemQuantity, itemPedidoResponse.itemName),
                    itemTotalPrice = itemPedidoResponse.itemTotalPrice.ToString("N2"),
                    itemChildrenDescription = string.Join("<br />", ConvertFromList(itemPedidoResponse.subItens, itemPedidoResponse).Select(s => s.itemDescription).ToArray())
                };
            }
            else
            {
                // Divides the child's quantity by the parent's, and treats a parent quantity of 0
                // as 1 so it never divides by zero. For example, a parent of 2 with a child of 4
                // gives "2x".
                decimal qtdCalculada = (itemPedidoResponse.itemQuantity) / ((pai.itemQuantity == 0 ? 1 : pai.itemQuantity));
                string descricao = string.Format("{0}x {1}", qtdCalculada, itemPedidoResponse.itemName);
                // Grandchildren are converted without a parent, so their quantities are not
                // divided. Only each grandchild's own line is appended here; its children go into
                // its itemChildrenDescription, which is not read.
                var descricaoFilhos = string.Join("<br />", ConvertFromList(itemPedidoResponse.subItens).Select(s => s.itemDescription).ToArray());
                if (!string.IsNullOrEmpty(descricaoFilhos))
                    descricao += "<br />" + descricaoFilhos;

                return new SdOrderDetailItemViewModel()
                {
                    itemDescription = descricao,
                    itemTotalPrice = itemPedidoResponse.itemTotalPrice.ToString("N2"),
                };
            }
        }

        public static List<SdOrderDetailItemViewModel> ConvertFromList(IEnumerable<global::Consumer.Services.SmartDelivery.Models.SdOrderDetailItemResponse> itensPedido, global::Consumer.Services.SmartDelivery.Models.SdOrderDetailItemResponse pai = null)
        {
            var lista = new List<SdOrderDetailItemViewModel>();
            // Each call walks the given list with foreach, so a null list, including a null
            // subItens, throws.
            foreach (var pedido in itensPedido)
            {
                lista.Add(ConvertFrom(pedido, pai));
            }
            return lista;
        }
    }
}
