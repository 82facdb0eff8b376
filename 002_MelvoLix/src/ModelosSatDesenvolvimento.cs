/*
 * Lists the two SAT development models, implicitly numbered zero and one.
 */
namespace MelvoLix
{
    public enum ModelosSatDesenvolvimento
    {
        CfeControlID,
        MfeTanca
    }
}
