/*
 * Provides membership and zero-padding helpers for int.
 */
namespace CALVONO.Common.Extensions
{
    public static class Int32Extensions
    {
        /// <summary>
        /// Checks the values in order and stops at the first match. An empty list gives false.
        /// </summary>
        public static bool In(this int self, params int[] list)
        {
            var result = false;
            for (int x = 0; x < list.Length; x++)
            {
                if (self.Equals(list[x]))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Pads the decimal text through the string extension of the same name.
        /// </summary>
        public static string PreencherComZerosEsquerda(this int self, short tamanho)
            => self.ToString().PreencherComZerosEsquerda(tamanho);
    }
}
