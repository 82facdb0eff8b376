/*
 * Holds one order line with its inclusion time and optional exclusion time, product codes,
 * quantity and fiscal values. Only ValorRateadoAcrescimo, ValorRateadoDesconto and
 * CodigoConfigIcms are nullable; ValorUnitarioFiscal and ValorLiquidoFiscal always carry values.
 */
using System;

namespace Consumer.Services.Fiscal.UFs.SC
{
    public class PedidoItemDto
    {
        public int Codigo { get; set; }
        public DateTime DataInclusao { get; set; }
        public DateTime? DataExclusao { get; set; }
        public int CodigoProduto { get; set; }
        public int CodigoPDVProduto { get; set; }
        public string NomeProduto { get; set; }
        public string Unidade { get; set; }
        public short? CodigoConfigIcms { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitarioFiscal { get; set; }
        public decimal? ValorRateadoAcrescimo { get; set; }
        public decimal? ValorRateadoDesconto { get; set; }
        public decimal ValorLiquidoFiscal { get; set; }
    }
}
