/*
 * Turns an order JSON string into a DataTable for display, with columns name, quantity, price and
 * tipo. Each order item becomes one "P" row: its name and two levels of sub-items are folded into
 * marked-up text, and its price is summed. Subtotal, delivery-fee and total rows follow. Any
 * exception is logged and the partly built table is returned. The columns are added only after
 * deserialization, so if parsing fails the table comes back with no columns.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;

#pragma warning disable 612, 618
namespace Consumer.Services.PedidoOnline.Integracoes.Providers
{
    public static class ConversorJsonDeliveryHub
    {
        public static DataTable ObterItensPedido(string jsonIfood, ILogger logger)
        {
            DataTable DtItens = new DataTable();
            try
            {
                var pedidoFromJson = JsonConvert.DeserializeObject<DeliveryIntegration.Domain.Models.PedidoModel>(jsonIfood);
                DtItens.Columns.Add("name", typeof(string));
                DtItens.Columns.Add("quantity", typeof(int));
                DtItens.Columns.Add("price", typeof(decimal));
                DtItens.Columns.Add("tipo", typeof(string));
                foreach (var pedido in pedidoFromJson.Items)
                {
                    string produto = "";
                    // A zero quantity gives an empty string, so the label shows only a leading
                    // space and the name.
                    string quantidade = pedido.Quantity != 0 ? pedido.Quantity.ToString() : "";
                    produto = "<b>" + quantidade + " " + pedido.Name + "</b>";
                    if (pedido.Observations != null)
                        produto += "\r\n" + "<color='Gray'>Obs.: " + pedido.Observations + "</color>";
                    // The price cell holds the whole line: item quantity times unit price, plus
                    // each sub-item's and sub-sub-item's own quantity times unit price. For
                    // example, 2 × 10.00 with one sub-item of 1 × 3.00 gives 23.00. Sub-item
                    // amounts are not multiplied by the parent quantity.
                    decimal valorTotal = pedido.Quantity * pedido.UnitPrice;
                    if (pedido.SubItens != null)
                    {
                        foreach (var sub1 in pedido.SubItens.ToList())
                        {
                            quantidade = sub1.Quantity != 0 ? sub1.Quantity.ToString() : "";
                            produto += "\r\n" + quantidade + " " + sub1.Name;
                            valorTotal = valorTotal + (sub1.Quantity * sub1.UnitPrice);
                            if (sub1.SubItens != null)
                            {
                                foreach (var sub2 in sub1.SubItens.ToList())
                                {
                                    quantidade = sub2.Quantity != 0 ? sub2.Quantity.ToString() : "";
                                    produto += "\r\n" + quantidade + " " + sub2.Name;
                                    valorTotal = valorTotal + (sub2.Quantity * sub2.UnitPrice);
                                }
                            }
                        }
                    }
                    // The quantity cell is left null because the quantity already appears inside
                    // the name text.
                    DtItens.Rows.Add(produto, null, valorTotal, "P");
                }
                // These three rows copy their amounts straight from the JSON's Total block rather
                // than summing the item rows, so they can differ from the per-item prices. The
                // subtotal and total rows are tagged "T" and the delivery fee "P".
                DtItens.Rows.Add("\t\t" + PedidoOnlineRes.ItensSubTotal, null, pedidoFromJson.Total.SubTotal, "T");
                DtItens.Rows.Add("\t\t" + PedidoOnlineRes.ItensTaxaEntrega, null, pedidoFromJson.Total.DeliveryFee, "P");
                DtItens.Rows.Add("\t\t" + PedidoOnlineRes.ItensTotal, null, pedidoFromJson.Total.OrderAmount, "T");
            }
            catch (Exception ex)
            {
                logger.WriteException(ex);
            }
            return DtItens;
        }
    }
}
#pragma warning restore 612, 618
