using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.EnumsConsumer;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Domain.Utils;
using System;
using System.Security.Cryptography;

namespace DeliveryIntegration.Service.Didi.Utils
{
    /// <summary>
    /// Turns marketplace payment codes and price data into local payment and summary objects.
    /// </summary>
    public static class DidiFunctions
    {
        /// <summary>
        /// Retorna as informações detalhadas de um pagamento da DiDi
        /// </summary>
        /// <returns>Um objeto PagamentoDidi com as informações de pagamento</returns> 
        public static PagamentoDidi RetornaPagamentoDidi(
            int payMethod,
            int payChannel,
            decimal? changeFor,
            PriceInfo priceInfo,
            bool isStoreDelivery,
            global::Consumer.CommonObjects.Logging.ILogger logger = null)
        {
            // Only priceInfo is checked. A payChannel missing from the tables below falls back to
            // Outros and OTHER instead of failing.
            if (priceInfo == null) throw new ArgumentNullException(nameof(priceInfo));

            // Only pay_method 1 counts as prepaid. Any other value, including 0, is treated as
            // offline.
            bool prepaid = payMethod == 1;

            // Maps the channel to the local payment form. Both 154 and 167 map to Credito, and
            // unknown channels map to Outros.
            var formaPagamento = payChannel switch
            {
                110 or 901 or 2008 => Domain.EnumsConsumer.FormasPagamento.Voucher,
                153 => Domain.EnumsConsumer.FormasPagamento.Dinheiro,
                154 or 262 => Domain.EnumsConsumer.FormasPagamento.Credito,
                263 => Domain.EnumsConsumer.FormasPagamento.Debito,
                219 => Domain.EnumsConsumer.FormasPagamento.Carteira,
                // Vouchers refeição offline
                257 or 258 or 259 or 260 or 264 => Domain.EnumsConsumer.FormasPagamento.VoucherRefeicao,
                // Pagamentos online
                120 or 150 or 182 or 184 or 190 or 212 or 229 or 310 or 311 => Domain.EnumsConsumer.FormasPagamento.PagamentoOnline,
                261 => Domain.EnumsConsumer.FormasPagamento.Outros,
                167 => Domain.EnumsConsumer.FormasPagamento.Credito,
                _ => Domain.EnumsConsumer.FormasPagamento.Outros
            };

            // Prepaid overrides the channel mapping, so a prepaid cash or voucher channel still
            // becomes PagamentoOnline. TipoPagamento and Bandeira still follow the channel.
            if (prepaid)
            {
                formaPagamento = Domain.EnumsConsumer.FormasPagamento.PagamentoOnline;
            }

            // This name becomes Bandeira. Channels 110, 153, 212, 219, 901, 2008 and any unknown
            // channel give null.
            var tipoPagamentoDidi = payChannel switch
            {
                // Vouchers refeição offline (prepaid = false)
                257 => "Pluxee",
                258 => "Ticket",
                259 => "VR",
                260 => "Alelo",
                190 => "99Pay",
                120 => "99Food",
                310 => "Yape",
                311 => "Plin",
                229 => "NuPay",
                261 => "Nequi",
                // Online: PayPay (Japão)
                182 or 184 => "PayPay",
                // Outros pagamentos não mapeados diretamente
                150 or 154 or 167 or 262 or 263 or 264 => "Outros",
                _ => null
            };

            string bandeira = tipoPagamentoDidi;

            // Se o metodo de pagamento não estivver mapeado para um nome específico, 
            // cai em OTHER porém mantém o pay_channel original para que seja possivel checar isso depois.
            string tipoPagamento = payChannel switch
            {
                110 => "COUPON",          // Impossível usar na 99food, mapeando para melhor suporte
                150 => "CREDIT_CARD",     // Crédito online
                153 => "CASH",            // Dinheiro
                154 => "POS",             // Maquininha online/POS (Genérico)
                182 => "PAYPAY_NO_SECRET",// PayPay sem senha fechada
                184 => "PAYPAY_WITH_SECRET",// PayPay com senha fechada
                190 => "DIDI_PAY",// Carteira Digital (online e loja)
                120 => "DIGITAL_WALLET",  // (Assumindo como carteira digital DiDi/99Ride Coins/Online Wallet)
                2008 => "MARKETING",      // Pagamento de Marketing
                901 => "BENEFIT",         // Beneficios? Usando BENEFIT
                310 => "YAPE",            // YAPE COM SENHA
                311 => "PLIN",            // PLIN
                167 => "PREAUTH",         // Preautorização
                219 => "DIDI_FOOD_ACCOUNT",// Didi Food Account
                212 => "PIX",             // Pix Online ou Offline
                229 => "NU_PAY",          // Nupay
                257 => "REFEICAO_PLUXEE", // (Offline Voucher Refeicao)
                258 => "REFEICAO_TICKET", // (Offline Voucher Refeicao)
                259 => "REFEICAO_VR",     // (Offline Voucher Refeicao)
                260 => "REFEICAO_ALELO",  // (Offline Voucher Refeicao)
                261 => "NEQUI",           // Servico de Carteira Digital da Colômbia
                262 => "POS_CREDIT",      // Onde aceita o pagamento online pelo POS
                263 => "POS_DEBIT",       // Onde aceita o pagamento online pelo POS
                264 => "POS_REFEICAO",    // Onde aceita o pagamento online pelo POS
                _ => "OTHER"
            };

            // Type mirrors Prepaid: ONLINE when pay_method is 1, otherwise OFFLINE, whatever the
            // channel. FormaPagamento keeps the enum's numeric value, and DescricaoFormaPagamento
            // keeps its name.
            PagamentoDidi pagamento = new PagamentoDidi
            {
                TipoPagamento = tipoPagamento,
                FormaPagamento = (short)formaPagamento,
                DescricaoFormaPagamento = formaPagamento.ToString(),
                CodigoPagamento = payChannel,
                Prepaid = prepaid,
                Bandeira = bandeira,
                Type = prepaid ? "ONLINE" : "OFFLINE"
            };

            // Rastreio: pay_channel não mapeado. Deixa rastro no LogApi para diagnóstico. 
            // O mapeamento é mantido.
            if (pagamento.TipoPagamento == "OTHER" && logger != null)
            {
                // The alert fires only for an unmapped channel and only when a logger is passed.
                // The payment is returned either way.
                logger.WriteAlert($"99Food/Didi: pay_channel não mapeado ({payChannel}), pay_method: {payMethod}. Pagamento tratado como 'Outros'.");
            }

            // This tests the channel, not Prepaid, so channel 153 with pay_method 1 still fills
            // the cash fields. For every other channel ValorReceberEmDinheiro stays 0 and
            // DeveReceberDinheiro stays false.
            if (payChannel == 153) // CASH (Dinheiro)
            {
                // Store delivery collects CustomerNeedPayingMoney, while marketplace delivery uses
                // ShopPaidMoney. A null amount becomes 0.
                pagamento.ValorReceberEmDinheiro = isStoreDelivery
                    ? priceInfo.CustomerNeedPayingMoney ?? 0
                    : priceInfo.ShopPaidMoney ?? 0;

                // Collection is flagged only for a positive amount. For example, a null
                // ShopPaidMoney gives 0 and DeveReceberDinheiro false.
                pagamento.DeveReceberDinheiro = pagamento.ValorReceberEmDinheiro > 0;
                // changeFor is passed through unchanged and may be null.
                pagamento.TrocoPara = changeFor;
                pagamento.MetodoEntrega = isStoreDelivery ? "Store Delivery" : "DiDiFood Delivery";
            }

            return pagamento;
        }

        /// <summary>
        /// Retorna o resumo do pagamento com os valores calculados
        /// </summary>
        /// <returns>Um objeto ResumoPagamento com os valores calculados</returns>
        public static ResumoPagamento CalcularResumoPagamento(PriceInfo priceInfo)
        {
            if (priceInfo == null)
                throw new ArgumentNullException("Dados de preço inválidos");

            // Calcular taxas adicionais
            decimal taxaAdicional = 0;
            // When OthersFees is null no additional fees are added. Otherwise its four parts are
            // summed as they come.
            if (priceInfo.OthersFees != null)
            {
                taxaAdicional = 
                    priceInfo.OthersFees.SmallOrderPrice + 
                    priceInfo.OthersFees.TotalTipMoney + 
                    priceInfo.OthersFees.ServicePrice +
                    priceInfo.OthersFees.MealTopUpPrice;
            }

            // Calculando o subtotal dos itens
            decimal subtotalItens = priceInfo.OrderPrice + (priceInfo.StoreChargedDeliveryPrice ?? 0);

            // Criar o resumo de pagamento
            ResumoPagamento resumo = new ResumoPagamento
            {
                // Apenas os descontos que o cliente usufruiu
                Benefits = priceInfo.ItemsDiscount + priceInfo.DeliveryDiscount,
                DeliveryFee = priceInfo.StoreChargedDeliveryPrice ?? 0,
                OrderAmount = priceInfo.OrderPrice,
                SubTotal = subtotalItens,
                AdditionalFees = taxaAdicional,
                // Valor total
                Total = priceInfo.RealPayPrice ?? (subtotalItens - priceInfo.ItemsDiscount + taxaAdicional - priceInfo.DeliveryDiscount)
            };

            // Example with RealPayPrice null: OrderPrice 50, StoreChargedDeliveryPrice 8,
            // ItemsDiscount 5, DeliveryDiscount 3 and fees 2 give SubTotal 58, Benefits 8 and
            // Total 58 - 5 + 2 - 3 = 52. When RealPayPrice is present, Total is that value
            // unchanged.
            return resumo;
        }

        /// <summary>
        /// Gives the action path segment for a status change. Status_Delivery maps to "delivered",
        /// and any status not listed gives an empty string.
        /// </summary>
        public static string RetornaUrlStatus(StatusOrderIntegration status)
        {
            switch (status)
            {
                case StatusOrderIntegration.Confirmed:
                    return $"confirm";
                case StatusOrderIntegration.ReadyToPickup:
                    return $"ready";
                case StatusOrderIntegration.Concluded:
                    return $"delivered";
                case StatusOrderIntegration.Cancelled:
                    return $"cancel";
                case StatusOrderIntegration.ConfirmCashCollection:
                    return $"payConfirm";
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Classe que representa o resumo dos valores do pagamento
    /// </summary>
    public class ResumoPagamento
    {
        /// <summary>
        /// Descontos aplicados
        /// </summary>
        public decimal Benefits { get; set; }

        /// <summary>
        /// Valor da taxa de entrega
        /// </summary>
        public decimal DeliveryFee { get; set; }

        /// <summary>
        /// Valor dos itens
        /// </summary>
        public decimal OrderAmount { get; set; }

        /// <summary>
        /// Subtotal (valor dos itens + outros valores antes dos acréscimos)
        /// </summary>
        public decimal SubTotal { get; set; }

        /// <summary>
        /// Taxas adicionais
        /// </summary>
        public decimal AdditionalFees { get; set; }

        /// <summary>
        /// Valor total a pagar
        /// </summary>
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Classe que representa os dados detalhados de um pagamento
    /// </summary>
    public class PagamentoDidi
    {
        /// <summary>
        /// Nome do método de pagamento na API da DiDi (Tipo String/Enum)
        /// </summary>
        public string TipoPagamento { get; set; }

        /// <summary>
        /// Código do método de pagamento original
        /// </summary>
        public int CodigoPagamento { get; set; }

        /// <summary>
        /// Valor que o entregador deve receber em dinheiro do cliente (troco não incluso)
        /// </summary>
        public decimal ValorReceberEmDinheiro { get; set; }

        /// <summary>
        /// Indica se deve coletar dinheiro na entrega
        /// </summary>
        public bool DeveReceberDinheiro { get; set; }

        /// <summary>
        /// Valor para o troco, se aplicável
        /// </summary>
        public decimal? TrocoPara { get; set; }

        /// <summary>
        /// Método de entrega: "Store Delivery" ou "DiDiFood Delivery"
        /// </summary>
        public string MetodoEntrega { get; set; }

        /// <summary>
        /// Se é pagamento préviamente aprovado
        /// </summary>
        public bool Prepaid { get; set; }

        /// <summary>
        /// Se o pagamento é online ou não
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Forma de pagamento mapeada pela aplicação
        /// </summary>
        public short FormaPagamento { get; internal set; }

        /// <summary>
        /// Descrição da forma de pagamento
        /// </summary>
        public string DescricaoFormaPagamento { get; internal set; }

        /// <summary>
        /// Bandeira do cartão/voucher
        /// </summary>
        public string Bandeira { get; internal set; }
    }
}
