/*
 * Exposes fixed numeric limits of 200 items, 5 delivery areas and 50 postal-code polygons as
 * read-only static properties that return the same literal on every read.
 */
namespace MeldaNia.Common
{
    public static class ConstantesGratis
    {
        public static int LimiteItens
        {
            get
            {
                return 200;
            }
        }

        public static int LimiteAreasDeEntrega
        {
            get
            {
                return 5;
            }
        }

        public static int LimiteCepPoligonos
        {
            get
            {
                return 50;
            }
        }
    }
}
