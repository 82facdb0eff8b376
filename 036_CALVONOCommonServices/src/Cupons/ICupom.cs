/*
 * Coupon fields that ValidadorCupomService checks one after another. For the nullable minimum and
 * limits, a null compares false against zero there, so a null skips that rule.
 */
using System;

namespace CALVONO.Common.Services.Cupons
{
    public interface ICupom
    {
        int Codigo { get; set; }

        DateTime ValidadeInicio { get; set; }

        DateTime ValidadeFim { get; set; }

        bool Ativo { get; set; }

        bool SomentePrimeiraCompra { get; set; }

        decimal? ValorMinimoPedido { get; set; }

        int? QtdLimiteGeral { get; set; }

        int? QtdLimiteCliente { get; set; }

        DateTime? DataDelete { get; set; }

        decimal DescontoValor { get; set; }
        string DescontoTipo { get; set; }
    }
}
