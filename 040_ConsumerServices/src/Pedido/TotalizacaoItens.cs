/*
 * Item totals used in an order's totalization: totals with and without gorjeta items and of
 * gorjeta alone, the service calculation base, and the same figures reduced by ICMS deson for the
 * note. The properties are plain setters, so callers must keep them consistent.
 */
using Consumer.CommonObjects;
using Consumer.Services.Config;
using Consumer.Services.Financeiro;
using Consumer.Services.Repositories;
using Consumer.ServiceAbstractions.Services;
using Consumer.Utils.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.DbClient;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;

namespace Consumer.Services.Pedido
{
    public class TotalizacaoItens
    {
        public decimal ValorTotalItensIncuindoGorjeta { get; set; }
        public decimal ValorTotalItensNaoGorjeta { get; set; }
        public decimal ValorTotalItensGorjeta { get; set; }

        public decimal ValorBaseCalculoServico { get; set; }
        public decimal ValorBaseCalculoServicoDescIcmsDesonNF { get; set; }
        public decimal ValorTotalIcmsDeson { get; set; }
        public decimal ValorTotalItensNaoGorjetaDescIcmsDesonNF { get; set; }
    }
}
