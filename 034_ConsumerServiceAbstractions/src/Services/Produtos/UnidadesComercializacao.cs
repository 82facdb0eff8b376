/*
 * Exposes three fixed unit abbreviations as static read-only properties that return lowercase
 * strings.
 */
namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public static class UnidadesComercializacao
    {
        public static string Unidade => "un";
        public static string Litro => "l";
        public static string Quilo => "kg";
    }
}
