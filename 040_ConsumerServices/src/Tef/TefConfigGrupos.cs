/*
 * TEF configuration groups: a general group (0) and two more at 1 and 2.
 */
namespace Consumer.Services.Tef
{
    public enum TefConfigGrupos
    {
        Geral = 0,
        PayGo = 1,
        Elgin = 2
    }
}
