/*
 * Builds a fixed-width text receipt from a delivery order: a header with store, order number,
 * dates, order type, customer and address, then an item table with nested sub-items, a totals
 * block, payment lines and closing notes. All sections write into one StringBuilder in a fixed
 * order, so each section starts where the previous one ended. The second entry point deserializes
 * the order from a provider record's JSON, formats it with the first, and appends the status
 * history. Column widths and line splitting come from members of the FormatadorCupom base class.
 */
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.Utils;
using DeliveryIntegration.Service.Ifood;
using DeliveryIntegration.Service.Ifood.Models;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Ifood;
using Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Consumer.Resources;
using Consumer.Resources.App.Forms;

namespace Consumer.Services.V20.Pedidos.Formatadores
{
    /// <summary>
    /// Every padding step below reads its widths from inherited properties (ItemTamanho*,
    /// TotalTamanho*, TamanhoLinha), so changing a column means changing the base values.
    /// </summary>
    public class FormatadorCupomDeliveryHub : FormatadorCupom
    {
        /// <summary>
        /// Passes 44 to the base constructor; the width properties used later are base members.
        /// </summary>
        public FormatadorCupomDeliveryHub() : base(44)
        {
        }

        /// <summary>
        /// Returns the builder rather than a string, so a caller can keep appending, as the
        /// overload below does.
        /// </summary>
        public StringBuilder FormatarPedido(PedidoModel pedido)
        {
            var sb = new StringBuilder();
            // Sections are appended in receipt order. An exception in any section reaches the
            // caller, so a receipt is never returned cut short.
            try
            {
                FormatarCabecalhoPedidoDeliveryHub(sb, pedido);
                FormatarItensPedidoDeliveryHub(sb, pedido);
                FormatarTotaisPedidoDeliveryHub(sb, pedido);
                FormatarFormasPagamentoDeliveryHub(sb, pedido,pedido.Origin);
                FormatarObservacoesDeliveryHub(sb, pedido);
            }
            catch (Exception ex)
            {
                throw;
            }
            return sb;
        }

        /// <summary>
        /// Deserializes order.Json into a PedidoModel and formats it. Malformed JSON makes Json.NET
        /// throw before any text is built.
        /// </summary>
        public StringBuilder FormatarPedido(ProvedorPedidoModel order)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                var pedidoIfood = JsonConvert.DeserializeObject<PedidoModel>(order.Json);
                // Replaces the empty builder created above with the one built from the parsed
                // order.
                sb = FormatarPedido(pedidoIfood);
                sb.AppendLine();
                sb.AppendLine(PedidoEditRes.HistoricoStatus);
                // Each occurrence becomes one line in list order, "Data - Descricao", using the
                // default ToString of Data.
                foreach (var ocorrencia in order.Ocorrencias)
                {
                    sb.AppendLine(string.Format("{0} - {1}", ocorrencia.Data, ocorrencia.Descricao));
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return sb;
        }

        /// <summary>
        /// Translates three provider codes into Portuguese words; codes not matched by a case pass
        /// through unchanged. For example, ("DELIVERY", "DEFAULT", "IFOOD") gives "Entrega padrão
        /// pelo iFood", and ("INDOOR", "TABLE", "12") gives "Consumo na mesa 12".
        /// </summary>
        private string FormataDelivery(string tipo, string metodoEntrega, string entreguePor)
        {
            switch (tipo)
            {
                case "DELIVERY":
                    tipo = "Entrega";
                    break;
                case "TAKEOUT":
                    tipo = "Retirada";
                    break;
                case "INDOOR":
                    tipo = "Consumo";
                    break;
                default:
                    break;
            }
            switch (metodoEntrega)
            {
                case "DEFAULT":
                    // This relies on the first switch having already run: only a translated
                    // "Entrega" gets "padrão", and every other type gets "no balcão".
                    metodoEntrega = tipo == "Entrega" ? "padrão" : "no balcão";
                    break;
                case "ECONOMIC":
                    metodoEntrega = "econômica";
                    break;
                case "EXPRESS":
                    metodoEntrega = "expressa";
                    break;
                case "PICKUP_AREA":
                    metodoEntrega = "em vaga especial";
                    break;
                case "TABLE":
                    metodoEntrega = "na mesa";
                    break;
                default:
                    break;
            }

            switch (entreguePor)
            {
                case "MERCHANT":
                    entreguePor = "pelo estabelecimento";
                    break;
                case "IFOOD":
                    entreguePor = "pelo iFood";
                    break;

                default:
                    break;
            }

            // Trim only strips outer spaces, so an empty entreguePor (takeout) leaves "Retirada no
            // balcão", but a null middle value leaves a double space inside.
            return $"{tipo} {metodoEntrega} {entreguePor}".Trim();

        }

        private void FormatarCabecalhoPedidoDeliveryHub(StringBuilder sb, PedidoModel p)
        {
            // Falls back to the configured store name when Merchant or its Name is null.
            sb.AppendLine(FormatadorCupomIFoodRes.Restaurante + " " + (p.Merchant?.Name ?? clsParametros.NomeEstabelecimento));
            // CreatedAt is treated as UTC. ToLocalTimeIf is called with true only for
            // iFood orders.
            sb.AppendLine(FormatadorCupomIFoodRes.Pedido + " " + p.DisplayId + " (" + p.ExternalId + ")  " + FormatadorCupomIFoodRes.Data + " " + DateTime.SpecifyKind(p.CreatedAt, DateTimeKind.Utc).ToLocalTimeIf(p.Origin == (int)OrderOriginProvider.Ifood));
            sb.AppendLine();

            //Tipos de pedido
            switch (p.OrderType)
            {
                case OrderType.Delivery:
                    // The enum name is uppercased so Delivery matches the "DELIVERY" case. The ?.
                    // guards only DeliveryDetails itself; when it is null the whole argument is
                    // null, and no method text is printed.
                    sb.AppendLine("*** " + FormataDelivery(p.OrderType.ToString().ToUpper(), p.DeliveryDetails?.Mode.ToUpper(), p.DeliveryDetails?.DeliveredBy.ToUpper()) + " ***");
                    break;
                case OrderType.TAKEOUT:
                    sb.AppendLine("*** " + FormataDelivery(p.OrderType.ToString().ToUpper(), p.Takeout?.Mode.ToUpper(), "") + " ***");
                    break;
                case OrderType.INDOOR:
                    // The table is passed in the "delivered by" slot; it matches no case, so it is
                    // printed as is after the mode.
                    sb.AppendLine("*** " + FormataDelivery(p.OrderType.ToString().ToUpper(), p.Indoor?.Mode.ToUpper(), p.Indoor?.Table) + " ***");
                    break;
                default:
                    break;
            }

            ////Agendado
            sb.AppendLine();

            // Exactly one expected-time line is printed, chosen in this order: Schedule, Takeout,
            // Indoor, DineIn, and otherwise DeliveryDetails. The last branch requires
            // DeliveryDetails to be present.
            if (p.Schedule != null)
            {
                sb.AppendLine(FormatadorCupomIFoodRes.EntregaAgendada + " " + DateTime.SpecifyKind(p.Schedule.DeliveryDateTimeStart, DateTimeKind.Utc).ToLocalTimeIf(p.Origin == (int)OrderOriginProvider.Ifood));
            }
            else if (p.Takeout != null)
            {
                // TakeoutDateTime.Value throws when the time is absent, and the exception fails
                // the whole receipt.
                sb.AppendLine(FormatadorCupomIFoodRes.PrevisaoRetirada + " " + DateTime.SpecifyKind(p.Takeout.TakeoutDateTime.Value, DateTimeKind.Utc).ToLocalTimeIf(p.Origin == (int)OrderOriginProvider.Ifood));
            }
            else if (p.Indoor != null)
            {
                sb.AppendLine(FormatadorCupomIFoodRes.PrevisaoEntrega + " " + DateTime.SpecifyKind(p.Indoor.DeliveryDateTime.Value, DateTimeKind.Utc).ToLocalTimeIf(p.Origin == (int)OrderOriginProvider.Ifood));
            }
            else if (p.DineIn != null)
            {
                sb.AppendLine(FormatadorCupomIFoodRes.PrevisaoEntrega + " " + DateTime.SpecifyKind(p.DineIn.DeliveryDateTime.Value, DateTimeKind.Utc).ToLocalTimeIf(p.Origin == (int)OrderOriginProvider.Ifood));
            }
            else
            {
                // DeliveryDateTime is converted by Helper.ToDateTime before it is marked UTC,
                // unlike the branches above, which read a DateTime directly.
                sb.AppendLine(FormatadorCupomIFoodRes.PrevisaoEntrega + " " + DateTime.SpecifyKind(CALVONO.Common.Helper.ToDateTime(p.DeliveryDetails.DeliveryDateTime), DateTimeKind.Utc).ToLocalTimeIf(p.Origin == (int)OrderOriginProvider.Ifood));
            }


            ////Previsao📦

            if (p.PreparationStartDateTime.HasValue && (p.Origin == (int)OrderOriginProvider.Ifood))
            {
                // The enclosing check already requires iFood, so the ToLocalTimeIf flag is always
                // true here.
                sb.AppendLine(FormatadorCupomIFoodRes.InicioPreparo + " " + DateTime.SpecifyKind(p.PreparationStartDateTime.Value, DateTimeKind.Utc).ToLocalTimeIf(p.Origin == (int)OrderOriginProvider.Ifood));
            }

            //Cliente
            sb.AppendLine();
            sb.AppendLine(FormatadorCupomIFoodRes.DadosCliente);
            // Customer must be non-null at this point; only DocumentNumber in the notes section is
            // read null-safely.
            sb.AppendLine(FormatadorCupomIFoodRes.CliNome + " " + p.Customer.Name);
            sb.AppendLine(FormatadorCupomIFoodRes.CliTelefone+ " " + p.Customer.Phone);
            sb.AppendLine("Id: " + p.Customer.Localizer);
            sb.AppendLine();

            // The address block appears only when DeliveryDetails exists, so takeout and indoor
            // orders print no address.
            if (p.DeliveryDetails != null)
            {
                sb.AppendLine(FormatadorCupomIFoodRes.CliEndereco + " " + p.DeliveryDetails.DeliveryAddress.StreetName + " " + p.DeliveryDetails.DeliveryAddress.StreetNumber);
                sb.AppendLine(FormatadorCupomIFoodRes.CliBairro + " " + p.DeliveryDetails.DeliveryAddress.Neighborhood);
                sb.AppendLine(FormatadorCupomIFoodRes.CliComplemento + " " + p.DeliveryDetails.DeliveryAddress.Complement);
                sb.AppendLine(FormatadorCupomIFoodRes.CliRef + " " + p.DeliveryDetails.DeliveryAddress.Reference);
                sb.AppendLine(FormatadorCupomIFoodRes.CliCidade + " " + p.DeliveryDetails.DeliveryAddress.City + "-" + p.DeliveryDetails.DeliveryAddress.State);
                sb.AppendLine(FormatadorCupomIFoodRes.CliCep + " " + p.DeliveryDetails.DeliveryAddress.PostalCode);
            }
        }

        /// <summary>
        /// Pads each header title by its column width minus a fixed count so the titles line up
        /// over the columns. A width smaller than that count makes new string throw.
        /// </summary>
        private void FormatarItensPedidoDeliveryHub(StringBuilder sb, PedidoModel p)
        {
            int tamDescricao = ItemTamanhoDescricao;
            int tamPreco = ItemTamanhoPreco;
            int tamQtd = ItemTamanhoQuantidade;

            string tituloQtd = FormatadorCupomIFoodRes.ItQtd + new string(' ', (tamQtd - 3));
            string tituloDesc = FormatadorCupomIFoodRes.ItDescricao + new string(' ', (tamDescricao - 4));
            string tituloPreco = new string(' ', (tamPreco - 5)) + FormatadorCupomIFoodRes.ItPreco;

            sb.AppendLine();
            sb.AppendLine(FormatadorCupomIFoodRes.ItensPedido);
            sb.AppendLine(tituloQtd + tituloDesc + tituloPreco);
            sb.AppendLine();

            // Top-level call. Only this level fills the quantity column.
            AdicionarItensPedidoDeliveryHub(sb, p.Items, false);
        }

        /// <summary>
        /// Walks items recursively. Sub-items are written through the same line builder, with their
        /// quantity folded into the description.
        /// </summary>
        private void AdicionarItensPedidoDeliveryHub(StringBuilder sb, IList<Item> items, bool subItens)
        {
            string obs = "";
            int? qtd = null;
            string desc = "";
            decimal preco = 0;

            foreach (var item in items)
            {
                // qtd is reset on every pass, so sub-items always leave the quantity column blank.
                qtd = null;
                // Line price is the unit price times the quantity; for example, 2 × 12.50 gives
                // 25.00. Sub-items get their own priced line.
                preco = item.UnitPrice * item.Quantity;
                if (!subItens)
                {

                    qtd = CALVONO.Common.Helper.ToInt32OrNull(item.Quantity);
                    desc = item.Name;
                }
                else if (item.Quantity != 1)
                {
                    // A sub-item with quantity 3 named "Bacon" becomes "  3 Bacon"; a quantity of
                    // exactly 1 is omitted.
                    desc = $"  {item.Quantity} {item.Name}";
                }
                else
                {
                    desc = "  " + item.Name;
                }

                AdicionarLinhaItemPedidoDeliveryHub(sb, qtd, desc, preco);

                if (!string.IsNullOrEmpty(item.Observations))
                {
                    obs = FormatadorCupomIFoodRes.Obs + item.Observations;
                    // Null quantity and price leave those columns blank, so the note occupies only
                    // the description column.
                    AdicionarLinhaItemPedidoDeliveryHub(sb, null, obs, null);
                }

                if (item.SubItens != null && item.SubItens.Count > 0)
                {
                    // The two-space indent is fixed text, not cumulative, so deeper levels are
                    // indented the same as the first sub-level.
                    AdicionarItensPedidoDeliveryHub(sb, item.SubItens, true);
                }

            }
        }

        /// <summary>
        /// Writes one table row per wrapped description piece. Only the first piece carries the
        /// quantity and price.
        /// </summary>
        private void AdicionarLinhaItemPedidoDeliveryHub(StringBuilder sb, int? qtd, String descricao, decimal? preco)
        {
            String linha = "";
            string strQtd, strDesc, strPreco;

            // A lifted comparison with a null or non-positive quantity is false, which gives a
            // blank column.
            strQtd = qtd > 0 ? qtd.Value.ToString("0.####") : "";
            strDesc = "";
            // Zero or null prices print blank, so free items show no price.
            strPreco = preco > 0 ? $"{Consumer.Resources.FormatoRes.MoedaSimbolo}{preco:N2}" : "";

            // QuebrarLinha (base class) splits the description to the column width; a short
            // description yields one piece.
            var linhaDescricao = QuebrarLinha(descricao, ItemTamanhoDescricao);
            for (int i = 0; i < linhaDescricao.Count(); i++)
            {
                strDesc = linhaDescricao[i];
                if (i > 0)
                {
                    strQtd = "";
                    strPreco = "";
                }

                // Each value must fit its column: a longer string gives new string a negative
                // count, which throws ArgumentOutOfRangeException.
                strQtd = strQtd + new string(' ', ItemTamanhoQuantidade - strQtd.Length);
                strDesc = strDesc + new string(' ', ItemTamanhoDescricao - strDesc.Length);
                strPreco = new string(' ', ItemTamanhoPreco - strPreco.Length) + strPreco;

                linha = strQtd + strDesc + strPreco;
                sb.AppendLine(linha);
            }
        }

        /// <summary>
        /// Builds the totals rows as OrderTotalLine objects and sorts them by Ordem. Insertion
        /// order therefore does not matter; the sort is stable, so several voucher rows keep their
        /// benefit order.
        /// </summary>
        private void FormatarTotaisPedidoDeliveryHub(StringBuilder sb, PedidoModel p)
        {
            int tamDescricao = TotalTamanhoDescricao;
            int tamValor = TotalTamanhoValor;
            int tamVazio = TotalTamanhoVazia;
            int TAMANHO_LINHA = TamanhoLinha;
            String linha = "";
            String strVazio = new string(' ', tamVazio);
            String strDesc = "";
            string strValor = "";

            // Only the MERCHANT-sponsored share of each benefit is counted here, negated so that
            // it lowers the total. For example, a benefit with MERCHANT 5.00 and another sponsor
            // 3.00 gives a row of -5.00; the 3.00 appears in the payment section. ITEM targets
            // show the matching item's name, or "Item" when none matches.
            var voucherLinha = p.Benefits?.Where(b => b.SponsorshipValues.Any(s => s.Name == "MERCHANT" && s.Value > 0)).Select(b =>
                        new OrderTotalLine
                        {
                            Ordem = 4,
                            Descricao =
                                b.Target == "ITEM" ? $"{FormatadorCupomIFoodRes.Voucher} {(b.TargetId == null ? "Item" : p.Items.FirstOrDefault(i => i.ExternalId == b.TargetId)?.Name ?? "Item")}:" :
                                b.Target == "CART" ? $"Voucher Pedido:" :
                                b.Target == "DELIVERY_FEE" ? $"Voucher Tx.Entrega:" : b.Target,
                            Valor = -(b.SponsorshipValues.Where(s => s.Name == "MERCHANT" && s.Value > 0).Sum(s=> s.Value))
                        }).ToList();

            // The voucher rows are all negative, so this sum is zero or less, and zero when
            // Benefits is null.
            decimal VoucherTotal = voucherLinha?.Sum(d => d.Valor) ?? 0;
            // Order keys: 1 subtotal, 2 delivery fee, 3 additional fee, 4 vouchers, 5 total. For
            // example, subtotal 50 + fee 6 + voucher -5 + extra 2 gives a total of 53.
            var totalLinhas = new List<OrderTotalLine>()
            {
                new OrderTotalLine
                {
                    // iFood orders take their subtotal from SubTotal. All
                    // other origins use OrderAmount. The total line below applies the same rule.
                    Ordem= 1,
                    Descricao = FormatadorCupomIFoodRes.ToSubtotal,
                    Valor     = (p.Origin == (int)OrderOriginProvider.Ifood ? CALVONO.Common.Helper.ToDecimal(p.Total.SubTotal) : CALVONO.Common.Helper.ToDecimal(p.Total.OrderAmount))
                },
                new OrderTotalLine
                {
                    Ordem= 2,
                    Descricao = FormatadorCupomIFoodRes.ToTaxaEntrega,
                    Valor     =CALVONO.Common.Helper.ToDecimal(p.Total.DeliveryFee)
                },
                new OrderTotalLine
                {
                    Ordem=5,
                    Descricao = FormatadorCupomIFoodRes.ToTotal,
                    Valor     = (p.Origin == (int)OrderOriginProvider.Ifood ? CALVONO.Common.Helper.ToDecimal(p.Total.SubTotal) : CALVONO.Common.Helper.ToDecimal(p.Total.OrderAmount))
                                + CALVONO.Common.Helper.ToDecimal(p.Total.DeliveryFee)
                                + VoucherTotal
                                + p.Total.AdditionalFees.GetValueOrDefault()
                }
            };

            // The additional-fee row is shown only when positive, but the total above always adds
            // the fee through GetValueOrDefault.
            if (p.Total.AdditionalFees != null && p.Total.AdditionalFees > 0)
            {
                totalLinhas.Add(new OrderTotalLine
                {
                    Ordem = 3,
                    Descricao = $"Taxa Adicional:",
                    Valor = CALVONO.Common.Helper.ToDecimal(p.Total.AdditionalFees)
                });
            }

            if (voucherLinha != null)
            {
                totalLinhas.AddRange(voucherLinha);
            }

            sb.AppendLine();
            sb.AppendLine();
            foreach (var descricao in totalLinhas.OrderBy(t => t.Ordem))
            {
                // The divider is triggered by matching the row text against the ToTotal resource.
                // It starts after the blank indent and fills the rest of TamanhoLinha with dashes.
                if (descricao.Descricao == FormatadorCupomIFoodRes.ToTotal)
                {
                    var divStrTotal = new string(' ', tamVazio) + new string('-', TAMANHO_LINHA - tamVazio);
                    sb.AppendLine(divStrTotal);
                }

                strDesc = descricao.Descricao;
                decimal valor = descricao.Valor;
                // "C2" formats with the current culture's currency, while the item and payment
                // lines build the symbol from FormatoRes.MoedaSimbolo.
                strValor = valor.ToString("C2");

                // Math.Max keeps the padding at zero or more, so a long label widens the line
                // instead of throwing.
                strDesc = strDesc + new string(' ', Math.Max(tamDescricao - strDesc.Length, 0));
                strValor = new string(' ', Math.Max(tamValor - strValor.Length, 0)) + strValor;

                // A label longer than its column loses the blank indent and is cut to indent plus
                // column width. With an indent of 4 and a column of 20, a 30-character label keeps
                // 24 characters.
                if (strDesc.Length > tamDescricao)
                {
                    linha = strDesc.Substring(0, Math.Min(strVazio.Length + tamDescricao, strDesc.Length)) + strValor;
                }
                else
                {
                    linha = strVazio + strDesc + strValor;
                }

                sb.AppendLine(linha);
            }

        }

        /// <summary>
        /// Prints one line per payment method, followed by a single line summing the benefit values
        /// not sponsored by the merchant.
        /// </summary>
        private void FormatarFormasPagamentoDeliveryHub(StringBuilder sb, PedidoModel p, int provider)
        {
            String linha = "";
            string formatoPgto = "", desc = "";
            string complemento = "";

            sb.AppendLine();
            sb.AppendLine(FormatadorCupomIFoodRes.FormaPagamento);

            foreach (var pagto in p.Payments.Methods)
            {
                // Change ("troco") is shown only for cash with a positive ChangeFor different from
                // the paid value. For example, paying 40 with ChangeFor 50 prints the troco label
                // with 50.00, and otherwise the method's own value is printed.
                if(pagto.Cash is not null && pagto.Cash?.ChangeFor > 0m && pagto.Cash?.ChangeFor != pagto.Value)
                    complemento = $" | {FormatadorCupomIFoodRes.Troco} {Consumer.Resources.FormatoRes.MoedaSimbolo}{pagto.Cash?.ChangeFor:N2}";
                else
                    complemento = $" {Consumer.Resources.FormatoRes.MoedaSimbolo}{pagto.Value:N2}";
                
                desc = pagto.Description;
                desc = desc.ToUpperAllFirstChar(null, 2);

                // A method without a Card object, such as cash, is printed without a brand.
                if (pagto.Card?.Brand != null)
                {
                    // The label comes from PaymentUtils using the description, the prepaid flag
                    // and the provider, followed by " - " and the card brand name.
                    desc = PaymentUtils.GetPaymentMethodName(pagto.Description, pagto.Prepaid, provider) + $" - " + PaymentUtils.GetPaymentBrandName(pagto.Card.Brand);
                }
                else
                {
                    desc = PaymentUtils.GetPaymentMethodName(pagto.Description, pagto.Prepaid, provider) ?? "";
                }

                desc += complemento;
                linha = desc;
                sb.AppendLine(linha);
            }

            // This is the complement of the voucher rows in the totals: only sponsorship entries
            // other than MERCHANT are summed here.
            var voucher = p.Benefits?.Where(b => b.SponsorshipValues.Any(s => s.Name != "MERCHANT" && s.Value > 0)).ToList();
            // The sum is null when Benefits is null and zero when no benefit qualifies; in both
            // cases no line is printed.
            decimal? voucherOnline = voucher?.Sum(d => d.SponsorshipValues.Where(s=> s.Name != "MERCHANT" && s.Value > 0).Sum(s=> s.Value));

            if(voucherOnline != null && voucherOnline > 0)
            {
                desc = FormatadorCupomIFoodRes.Voucher;
                // Looks up the mapping for the code "VOUCHER". When none is found, the plain
                // Voucher resource label is kept.
                var ifood = PaymentHelper.GetPara(new Payment() { code = "VOUCHER" });
                if (ifood != null)
                {
                    if (ifood.Bandeira != null)
                    {
                        desc = ifood.FormaPagamento + $" - " + ifood.Bandeira;

                    }
                    else
                    {
                        desc = ifood.FormaPagamento ?? "";
                    }
                }
                desc = desc + " "+ FormatadorCupomIFoodRes.Online + $" {Consumer.Resources.FormatoRes.MoedaSimbolo}{voucherOnline:N2}";
                linha = desc;
                sb.AppendLine(linha);
            }

        }

        /// <summary>
        /// Closing section. The pickup code and the Observacoes heading appear only for orders with
        /// DeliveryDetails; the document number and localizer lines depend only on the customer
        /// fields.
        /// </summary>
        private void FormatarObservacoesDeliveryHub(StringBuilder sb, PedidoModel p)
        {
            if (p.DeliveryDetails != null)
            {
                sb.AppendLine();
                sb.AppendLine();
                // The pickup code is printed only for iFood delivery orders.
                if (p.Origin == (int)OrderOriginProvider.Ifood)
                {
                    sb.AppendLine("Código de coleta: " + p.DeliveryDetails?.PickupCode);
                    sb.AppendLine();
                    sb.AppendLine();
                }
                // Only the heading is printed here; this method appends no note text under it.
                sb.AppendLine(FormatadorCupomIFoodRes.Observacoes);
            }

            if (!string.IsNullOrEmpty(p.Customer?.DocumentNumber))
            {
                sb.AppendLine(FormatadorCupomIFoodRes.IncluirDocumento + " " + p.Customer?.DocumentNumber);
            }

            // Customer is dereferenced without ?. here, unlike the document check above, so it
            // must be non-null.
            if (!string.IsNullOrEmpty(p.Customer.Localizer))
            {
                sb.AppendLine();
                sb.AppendLine(FormatadorCupomIFoodRes.Localizador + " " + p.Customer.Localizer);
            }
        }

    }

    /// <summary>
    /// One row of the totals block. Ordem is the sort key, and Valor is signed, negative for
    /// merchant vouchers.
    /// </summary>
    class OrderTotalLine
    {
        public int Ordem { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
    }
}
