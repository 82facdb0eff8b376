/*
 * Taxation types held in a byte and coded one to seven; zero, the default, has no name.
 */
namespace MelvoLix.NFSe
{
    public enum TiposTributacao : byte
    {
        IsentaISS = 1,

        Imune = 2,

        NaoIncidenciaMunicípio = 3,

        NaoTributavel = 4,

        Retida = 5,

        TributavelDentroMunicipio = 6,

        TributavelForaMunicipio = 7
    }
}
