/*
 * Checks the receipt text built by two formatters: FormatadorCupomDeliveryHub for PedidoModel
 * orders and FormatadorCupomMeldaNia for MdPedidoDto orders. Each test builds a minimal order in
 * memory, calls FormatarPedido, turns the result into text with ToString and splits it on
 * Environment.NewLine. The assertions therefore depend on the formatter ending its lines with that
 * same separator. Labels come from the FormatadorCupomIFoodRes and FormatadorCupomMeldaNiaRes
 * resources. Money is compared in the current culture's currency or number format, so expected and
 * printed amounts are formatted alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Resources.App.Forms;
using Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;
using Consumer.Services.V20.Pedidos.Formatadores;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using MeldaNia.Dto;
using Newtonsoft.Json;
using Xunit;

namespace Consumer.Tests.Formatadores
{
    public class FormatadorCupomTests
    {
        // iFood: subtotal from SubTotal (OrderAmount already holds the fee) and the pickup code;
        // other origins: subtotal from OrderAmount, no pickup code.
        [Theory]
        [InlineData((int)OrderOriginProvider.Ifood, 40.0, 45.0, true)]
        [InlineData((int)OrderOriginProvider.Didi, 45.0, 50.0, false)]
        public void CupomDeEntregaSegueOrigem(int origem, double subtotal, double total, bool codigoColeta)
        {
            var pedido = new PedidoModel
            {
                Origin = origem, OrderType = OrderType.Delivery, DisplayId = "1234", CreatedAt = DateTime.UtcNow,
                Merchant = new Merchant { Name = "Loja" },
                Customer = new Customer { Name = "Ana" },
                DeliveryDetails = new Delivery
                {
                    Mode = "DEFAULT", DeliveredBy = "MERCHANT", PickupCode = "9876", DeliveryDateTime = DateTime.UtcNow,
                    DeliveryAddress = new DeliveryAddress { StreetName = "Rua A" }
                },
                Items = new List<Item>(), Payments = new Payments { Methods = new List<Method>() },
                Total = new Total { SubTotal = 40m, OrderAmount = 45m, DeliveryFee = 5m },
            };

            var linhas = new FormatadorCupomDeliveryHub().FormatarPedido(pedido).ToString()
                .Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Contains("*** Entrega padrão pelo estabelecimento ***", linhas);
            // The double InlineData values are cast to decimal, so the expected text uses the same
            // C2 formatting as a decimal amount.
            Assert.EndsWith(((decimal)subtotal).ToString("C2"), linhas.First(l => l.Contains(FormatadorCupomIFoodRes.ToSubtotal)));
            Assert.EndsWith(((decimal)total).ToString("C2"), linhas.First(l => l.Contains(FormatadorCupomIFoodRes.ToTotal)));
            Assert.Equal(codigoColeta, linhas.Contains("Código de coleta: 9876"));
        }

        // Column titles are padded for 3/4/5-character labels and the price column holds 10 characters
        // (currency symbol included): a longer price text fails the receipt at the first item.
        [Fact]
        public void CupomDeEntregaAlinhaItensSobTitulos()
        {
            var pedido = new PedidoModel
            {
                Origin = (int)OrderOriginProvider.Didi, OrderType = OrderType.TAKEOUT, DisplayId = "1234", CreatedAt = DateTime.UtcNow,
                Merchant = new Merchant { Name = "Loja" }, Customer = new Customer { Name = "Ana" },
                Takeout = new Takeout { Mode = "DEFAULT", TakeoutDateTime = DateTime.UtcNow },
                Items = new List<Item> { new Item { Name = "Pizza", Quantity = 2, UnitPrice = 12.5m } },
                Payments = new Payments { Methods = new List<Method>() }, Total = new Total { OrderAmount = 25m },
            };

            var linhas = new FormatadorCupomDeliveryHub().FormatarPedido(pedido).ToString()
                .Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Contains("Qtd".PadRight(5) + "Item".PadRight(29) + "Preço".PadLeft(10), linhas);
            // The expected price joins a literal R$ with the N2-formatted number before padding.
            Assert.Contains("2".PadRight(5) + "Pizza".PadRight(29) + ("R$" + 25m.ToString("N2")).PadLeft(10), linhas);
            Assert.Contains(linhas, l => l.Contains(FormatadorCupomIFoodRes.ToTotal));
        }

        // A cash payment carries no Card object: its line and the sections after it (observations) still print.
        [Fact]
        public void CupomDeEntregaImprimePagamentoEmDinheiroSemCartao()
        {
            var pedido = new PedidoModel
            {
                Origin = (int)OrderOriginProvider.Didi, OrderType = OrderType.Delivery, DisplayId = "1234", CreatedAt = DateTime.UtcNow,
                Merchant = new Merchant { Name = "Loja" }, Customer = new Customer { Name = "Ana" },
                DeliveryDetails = new Delivery
                {
                    Mode = "DEFAULT", DeliveredBy = "MERCHANT", DeliveryDateTime = DateTime.UtcNow,
                    DeliveryAddress = new DeliveryAddress { StreetName = "Rua A" }
                },
                Items = new List<Item>(), Total = new Total { OrderAmount = 30m },
                Payments = new Payments { Methods = new List<Method> { new Method { Description = "CASH", Value = 30m } } },
            };

            var linhas = new FormatadorCupomDeliveryHub().FormatarPedido(pedido).ToString()
                .Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Contains(linhas, l => l.StartsWith("Dinheiro") && l.EndsWith(30m.ToString("N2")));
            Assert.Contains(FormatadorCupomIFoodRes.Observacoes, linhas);
        }

        // An order without a field the receipt needs (the customer) fails the receipt, also with the status
        // history, so the caller reports the error instead of a cut receipt.
        [Fact]
        public void CupomDeEntregaSemClienteFalha()
        {
            var pedido = new PedidoModel
            {
                Origin = (int)OrderOriginProvider.Didi, OrderType = OrderType.TAKEOUT, DisplayId = "1234", CreatedAt = DateTime.UtcNow,
                Merchant = new Merchant { Name = "Loja" }, Takeout = new Takeout { Mode = "DEFAULT", TakeoutDateTime = DateTime.UtcNow },
                Items = new List<Item>(), Payments = new Payments { Methods = new List<Method>() }, Total = new Total { OrderAmount = 25m },
            };

            Assert.Throws<NullReferenceException>(() => new FormatadorCupomDeliveryHub().FormatarPedido(pedido));
            // The second call passes the same order serialized to JSON inside ProvedorPedidoModel,
            // so the exception must also escape through that overload rather than being caught
            // there.
            Assert.Throws<NullReferenceException>(() => new FormatadorCupomDeliveryHub().FormatarPedido(new ProvedorPedidoModel { Json = JsonConvert.SerializeObject(pedido) }));
        }

        // Cupom and cashback print as deductions, zero lines are skipped, total = itens + entrega - cupom - cashback.
        [Fact]
        public void CupomMeldaNiaDeduzCupomEOmiteLinhasZeradas()
        {
            var pedido = new MdPedidoDto
            {
                ShortId = "AB12", DescricaoTipoEntrega = "Retirada", DataInsert = new DateTime(2024, 1, 1, 12, 0, 0),
                MdClienteDto = new MdClienteDto { Nome = "Ana" }, MdItensDto = new List<MdPedidoItemDto>(),
                ValorItens = 30m, ValorEntrega = 0m, ValorCupom = 3m,
            };

            var linhas = new FormatadorCupomMeldaNia().FormatarPedido(pedido).ToString()
                .Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            // Single also proves that the coupon line and the total line each appear exactly once.
            Assert.EndsWith((-3m).ToString("c"), linhas.Single(l => l.Contains(FormatadorCupomMeldaNiaRes.ToCupomDesconto)));
            Assert.EndsWith(27m.ToString("c"), linhas.Single(l => l.Contains(FormatadorCupomMeldaNiaRes.ToTotal)));
            Assert.DoesNotContain(linhas, l => l.Contains(FormatadorCupomMeldaNiaRes.ToTaxaEntrega) || l.Contains("CashBack"));
        }
    }
}
