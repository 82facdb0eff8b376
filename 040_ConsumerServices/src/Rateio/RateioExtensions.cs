/*
 * Splits ValorAcrescimo minus ValorDesconto, with nulls counted as zero, into a surcharge or a
 * discount so that at most one is non-zero. Acréscimo 10 and desconto 4 give a surcharge of 6 and
 * a discount of 0, and the reverse gives 0 and 6.
 */
using System;

namespace Consumer.Services.Rateio
{
  public static class RateioExtensions
  {
    public static decimal CalcularAcrescimo<T>(this CalculadoraRateioParam<T> self)
    {
      decimal resultado = 0;
      var cmp = self.ValorAcrescimo.GetValueOrDefault() - self.ValorDesconto.GetValueOrDefault();
      if (cmp > 0)
      {
        resultado = cmp;
      }

      return resultado;
    }

    public static decimal CalcularDesconto<T>(this CalculadoraRateioParam<T> self)
    {
      decimal resultado = 0;
      var cmp = self.ValorAcrescimo.GetValueOrDefault() - self.ValorDesconto.GetValueOrDefault();
      if (cmp < 0)
      {
        resultado = Math.Abs(cmp);
      }

      return resultado;
    }
  }
}
