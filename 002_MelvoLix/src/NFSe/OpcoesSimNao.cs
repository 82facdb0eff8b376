/*
 * Yes/no choice coded as 1 and 2, so zero, the default, names neither.
 */
namespace MelvoLix.NFSe
{
    public enum OpcoesSimNao : byte
    {
        Sim = 1,

        Nao = 2
    }
}
