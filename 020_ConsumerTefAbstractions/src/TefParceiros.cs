/*
 * Lists TEF partners by short code; TefParceirosLista exposes only Elgin, reusing its TefParceiros
 * value 2.
 */
using System.ComponentModel;

namespace Consumer.TefAbstractions
{
    public enum TefParceiros : short
    {
        [Description("Pay&Go")] PayGo = 1,

        [Description("Elgin")] Elgin = 2,

        [Description("PDV")] Pdv = 3
    }

    public enum TefParceirosLista : short
    {
        [Description("Elgin")] Elgin = (short)TefParceiros.Elgin
    }
}
