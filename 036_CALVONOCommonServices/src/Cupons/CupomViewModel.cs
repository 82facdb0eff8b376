/*
 * Concrete ICupom holding a coupon's validity dates, flags, limits and discount; it adds
 * AplicacaoTipo, which ICupom lacks.
 */
using System;

namespace CALVONO.Common.Services.Cupons
{
    public class CupomViewModel : ICupom
    {
        public int Codigo { get; set; }
        public DateTime ValidadeInicio { get; set; }
        public DateTime ValidadeFim { get; set; }
        public bool Ativo { get; set; }
        public bool SomentePrimeiraCompra { get; set; }
        public decimal? ValorMinimoPedido { get; set; }
        public int? QtdLimiteGeral { get; set; }
        public int? QtdLimiteCliente { get; set; }
        public DateTime? DataDelete { get; set; }

        public decimal DescontoValor { get; set; }

        /// <summary>
        /// The validator compares the discount against the order total only when this equals
        /// "Valor" exactly, case included.
        /// </summary>
        public string DescontoTipo { get; set; }
        public string AplicacaoTipo { get; set; }
    }
}
