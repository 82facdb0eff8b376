/*
 * Single-letter category type codes for Produtos, Complementos, Insumos and Servicos. They are
 * exposed as getter-only static properties, so callers cannot reassign them.
 */
namespace CALVONO.Common
{
    public static class TiposCategoria
    {
        public static string Produtos
        {
            get
            {
                return "P";
            }
        }

        public static string Complementos
        {
            get
            {
                return "C";
            }
        }

        public static string Insumos
        {
            get
            {
                return "I";
            }
        }

        public static string Servicos
        {
            get
            {
                return "S";
            }
        }
    }
}
