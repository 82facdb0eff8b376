/*
 * Percentage helpers on decimals: a percent of a total rounded to cents, and the percent that one
 * value is of another.
 */
using System;

namespace Consumer.Services.Pedido
{
    public static class CalculoHelper
    {
        public static decimal CalcularValor(decimal total, decimal percentual)
        {
            // Math.Round rounds a midpoint to the even digit, so 10.25 at 10% gives 1.025, which
            // becomes 1.02.
            var resultado = total * (percentual / 100);
            return Math.Round(resultado, 2);
        }

        public static decimal CalcularValor(decimal total, decimal percentual, decimal valor)
        {
            var resultado = total * (percentual / 100);
            var ajuste = Math.Round(resultado, 2);
            var diferenca = valor - ajuste;

            // A one-cent gap is absorbed by returning valor. For example, 33.33 at 10% rounds to
            // 3.33, so a valor of 3.34 is returned.
            if (diferenca == 0.01m || diferenca == -0.01m)
            {
                ajuste = valor;
            }

            return ajuste;
        }

        public static decimal CalcularPercentual(decimal total, decimal subTotal)
        {
            // A zero total returns zero instead of dividing by zero.
            if(total == decimal.Zero)
            {
                return decimal.Zero;
            }

            var resultado = (subTotal / total) * 100;
            return Math.Round(resultado, 4);
        }
    }
}
