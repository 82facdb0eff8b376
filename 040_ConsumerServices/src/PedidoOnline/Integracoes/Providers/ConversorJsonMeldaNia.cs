/*
 * Builds display DataTables from orders in two shapes. The string overload parses JSON into
 * MdPedidoDto and makes a compact table: one "P" row per item, with children folded into the text
 * and truncated amounts summed, then subtotal, fee, optional coupon and cashback deductions, and a
 * computed total. The DTO overload makes an expanded table with separate rows for each item,
 * observation and child, at any depth. It recurses through IterarSubItens and tags rows "S1",
 * "S2"… by nesting level. All paths log exceptions through an optional logger and return whatever
 * rows were added.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using MeldaNia.Dto;
using Newtonsoft.Json;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

#pragma warning disable 612, 618
namespace Consumer.Services.PedidoOnline.Integracoes.Providers
{
    /// <summary>
    /// Builds display tables for MeldaNia orders.
    /// </summary>
    public static class ConversorJsonMeldaNia
    {

        public static DataTable ObterItensPedido(string jsonMd, ILogger logger)
        {
            DataTable DtItens = new DataTable();
            try
            {
                var pedidoFromJson = JsonConvert.DeserializeObject<MdPedidoDto>(jsonMd);
                DtItens.Columns.Add("name", typeof(string));
                // Quantity is decimal here, unlike the int column in the other converter, because
                // quantities can be fractional.
                DtItens.Columns.Add("quantity", typeof(decimal));
                DtItens.Columns.Add("price", typeof(decimal));
                DtItens.Columns.Add("tipo", typeof(string));
                foreach (var pedido in pedidoFromJson.MdItensDto)
                {
                    string produto = "";
                    // TruncarValor is applied to each quantity × price product separately, so the
                    // line total is a sum of truncated parts rather than a truncated sum.
                    var totalItemSemSubItens = (pedido.Quantidade * pedido.ValorUnitario).TruncarValor();
                    // "G29" drops trailing zeros from the decimal, so 2.000 prints as "2" and
                    // 0.5000 as "0,5" or "0.5" depending on the current culture.
                    string quantidade = pedido.Quantidade != 0 ? pedido.Quantidade.ToString("G29") : "";
                    produto = "<b>" + quantidade + " " + pedido.NomeProduto + "</b>";
                    if (pedido.Observacoes != null)
                        produto += "\r\n" + "<color='Gray'>Obs.: " + pedido.Observacoes + "</color>";
                    if (pedido.MdItensFilhosDto != null)
                    {
                        foreach (var sub1 in pedido.MdItensFilhosDto.ToList())
                        {     
                            totalItemSemSubItens += (sub1.Quantidade * sub1.ValorUnitario).TruncarValor();
                            quantidade = sub1.Quantidade != 0 ? sub1.Quantidade.ToString("G29") : "";
                            // For product type code 5 only, common fractional child quantities are
                            // shown as fractions. The comparisons use comma-separated text, so
                            // they only match when the current culture formats decimals with a
                            // comma.
                            if (pedido.CodigoTipoProduto == 5)
                            {
                                if (quantidade == "0,5")
                                    quantidade = "1/2";
                                if (quantidade == "0,3333")
                                    quantidade = "1/3";
                                if (quantidade == "0,25")
                                    quantidade = "1/4";
                            }
                            produto += "\r\n" + quantidade + " " + sub1.NomeProduto;
                            if (sub1.MdItensFilhosDto != null)
                            {
                                foreach (var sub2 in sub1.MdItensFilhosDto.ToList())
                                {
                                    totalItemSemSubItens += (sub2.Quantidade * sub2.ValorUnitario).TruncarValor();
                                    // Third-level children are listed with a "+" prefix and no
                                    // quantity, but their truncated amounts still count toward the
                                    // line total.
                                    produto += "\r\n     +" + sub2.NomeProduto + " ";
                                }
                            }
                        }
                    }

                    DtItens.Rows.Add(produto, null, totalItemSemSubItens, "P");
                }
                // The final total is items + delivery − coupon − cashback, with a null coupon or
                // cashback counted as zero. For example, 50 + 5 − 10 − 2 = 43.
                var subTotalItens = pedidoFromJson.ValorItens + pedidoFromJson.ValorEntrega;
                var valorTotalComDesconto = subTotalItens - (pedidoFromJson.ValorCupom ?? 0);
                var valorTotalDescontoCashback = valorTotalComDesconto - (pedidoFromJson.ValorCashback ?? 0);
                DtItens.Rows.Add("\t\t" + PedidoOnlineRes.ItensSubTotal, null, pedidoFromJson.ValorItens, "T");
                DtItens.Rows.Add("\t\t" + PedidoOnlineRes.ItensTaxaEntrega, null, pedidoFromJson.ValorEntrega, "P");
                // Discount rows appear only when the value is present, and they are shown as
                // negative amounts.
                if (pedidoFromJson.ValorCupom != null)
                    DtItens.Rows.Add("\t\t" + PedidoOnlineRes.ItensCupomDesconto, null, -pedidoFromJson.ValorCupom, "P");
                if (pedidoFromJson.ValorCashback != null)
                    DtItens.Rows.Add("\t\t" + "DESCONTO DE CASHBACK", null, -pedidoFromJson.ValorCashback, "P");
                DtItens.Rows.Add("\t\t" + PedidoOnlineRes.ItensTotal, null, valorTotalDescontoCashback, "T");

            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
            }
            return DtItens;
        }
        /// <summary>
        /// Unlike the string overload, this overload adds no totals, does not aggregate prices, and
        /// assumes the caller has already deserialized the order.
        /// </summary>
        public static DataTable ObterItensPedido(MdPedidoDto pedidoFromJson, ILogger logger)
        {
            DataTable DtItens = new DataTable();
            try
            {
                DtItens.Columns.Add("name", typeof(string));
                DtItens.Columns.Add("quantity", typeof(decimal));
                DtItens.Columns.Add("price", typeof(decimal));
                DtItens.Columns.Add("tipo", typeof(string));
                foreach (var item in pedidoFromJson.MdItensDto)
                {
                    // A zero unit price or quantity becomes null, so the cell shows blank instead
                    // of 0 for top-level items.
                    decimal? valor = null;
                    decimal? qtd = null;
                    if (item.ValorUnitario != 0)
                        valor = item.ValorUnitario;
                    if (item.Quantidade != 0)
                        qtd = item.Quantidade;
                    DtItens.Rows.Add(item.NomeProduto, qtd, valor, "P");

                    if (item.Observacoes != null)
                    {
                        // The top-level observation row gets one tab and level tag "S1", matching
                        // what IterarSubItens would give a first-level child.
                        DtItens.Rows.Add("\t* " + item.Observacoes, null, null, "S1");
                    }
                    if (item.MdItensFilhosDto != null)
                    {
                        IterarSubItens(DtItens, item.MdItensFilhosDto.ToList(), 1, logger);
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
            }

            return DtItens;
        }
        /// <summary>
        /// Indents each row by nivel tabs and tags it "S"+nivel. Observation rows get twice that
        /// indentation and the tag for nivel+1, and children recurse with nivel+1. At nivel 2, for
        /// example, an item gets two tabs and "S2", and its observation gets four tabs and "S3".
        /// Each call catches its own exceptions, so a failure deep in the tree stops only that
        /// list, and the caller's loop goes on.
        /// </summary>
        internal static void IterarSubItens(DataTable dtItens, List<MdPedidoItemDto> subList, int nivel, ILogger logger)
        {
            try
            {
                var espaco = "\t";
                var iteradorEspaco = "";
                for (int i = 1; i <= nivel; i++)
                {
                    iteradorEspaco += espaco;
                }
                foreach (var item in subList)
                {

                    // Child quantity and price are written as-is, zeros included; only top-level
                    // items blank out zeros.
                    dtItens.Rows.Add(iteradorEspaco + item.NomeProduto, item.Quantidade, item.ValorUnitario, "S" + nivel.ToString());
                    if (item.Observacoes != null)
                    {
                        dtItens.Rows.Add(iteradorEspaco + iteradorEspaco + "* " + item.Observacoes, null, null, "S" + (nivel+1).ToString());
                    }
                    if (item.MdItensFilhosDto != null)
                    {
                        IterarSubItens(dtItens, item.MdItensFilhosDto.ToList(), nivel + 1, logger);
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
            }

        }
    }
}
#pragma warning restore 612, 618
