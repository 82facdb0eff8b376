/*
 * Maps a promotion type text to the provider's value type by exact, case-sensitive match. Any
 * unknown text, including null, falls back to Percentage, the same result as "Desconto".
 */
using MeldaNia.Provider.Models.Benefits;

namespace Consumer.Services.Extensoes
{
    public static class PromocoesExtensions
    {
        public static PromotionProductValueType ToPromotionProductValueType(this string promocaoTipo)
        {
            switch (promocaoTipo)
            {
                case "Desconto":
                    return PromotionProductValueType.Percentage;

                case "Valor":
                    return PromotionProductValueType.FinalValue;

                case "Item Grátis":
                    return PromotionProductValueType.FreeProduct;

                default:
                    return PromotionProductValueType.Percentage;
            }
        }
    }
}
