/*
 * Lists three payment means valued 0 to 2, each carrying a text label in its Description
 * attribute.
 */
using System.ComponentModel;

namespace Consumer.Services.Financeiro
{
    public enum MeiosPagamento
    {
        [Description("POS")]
        Pos = 0,

        [Description("TEF")]
        Tef = 1,

        [Description("Dinheiro")]
        Dinheiro = 2
    }
}
