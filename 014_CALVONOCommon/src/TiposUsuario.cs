/*
 * Holds the fixed name of the administrator user type.
 */
namespace CALVONO.Common
{
    public class TiposUsuario
    {
        public const string Administrador = "Administrador";
    }
}
