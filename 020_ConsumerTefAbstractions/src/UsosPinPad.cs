/*
 * PIN-pad usage flags, numbered like TefConfigEstacao.UtilizaPinPad's 0 and 1.
 */
using System.ComponentModel;

namespace Consumer.TefAbstractions
{
    public enum UsosPinPad
    {
        [Description("Não utiliza PIN-pad")] Nao = 0,
        [Description("Utiliza PIN-pad")] Sim = 1
    }
}
