/*
 * Byte-backed TEF payment option, either always ask (0) or TEF only (1), with Portuguese
 * Description labels.
 */
using System.ComponentModel;

namespace Consumer.Services.Tef
{
    public enum TefOpcoesPagamento : byte
    {
        [Description("Sempre perguntar")]
        SemprePerguntar = 0,

        [Description("Usar apenas TEF")]
        ApenasTef = 1
    }
}
