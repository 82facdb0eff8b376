/*
 * Extension helpers for order items. One method flags the two combo item types. The decimal
 * overloads send a quantity through one private step that calls FormatacaoHelper.Truncar with 4 as
 * its second argument.
 */
using CALVONO.Common;

namespace Consumer.Services.All
{
    public static class PedidoItemFuncoes
    {
        public static bool VerificarComboOuTamanhoPersonalizado(this PedidoItemTipos self)
        {
            bool result = false;
            // Only Combo and Combo02 return true. Every other item type returns false.
            if (self == PedidoItemTipos.Combo || self == PedidoItemTipos.Combo02)
            {
                result = true;
            }

            return result;
        }

        private static decimal CalcularQuantidadeItemInternal(this decimal self)
        {
            return CALVONO.Common.FormatacaoHelper.Truncar(self, 4);
        }

        public static decimal CalcularQuantidadeItem(this decimal self)
        {
            return self.CalcularQuantidadeItemInternal();
        }

        /// <summary>
        /// A value goes through the same private step as the non-nullable overload. Null stays null
        /// unless zeroSeNulo is true, in which case it becomes 0.
        /// </summary>
        public static decimal? CalcularQuantidadeItem(this decimal? self, bool zeroSeNulo)
        {
            decimal? result = null;
            if (self.HasValue)
            {
                result = self.Value.CalcularQuantidadeItemInternal();
            }

            if (!result.HasValue && zeroSeNulo)
            {
                result = default(decimal);
            }

            return result;
        }
    }
}
