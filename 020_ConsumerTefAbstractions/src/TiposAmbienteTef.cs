/*
 * Defines TEF environments with display descriptions; TiposAmbienteTefCliente omits
 * Desenvolvimento and casts its values from TiposAmbienteTef, so the numbers stay equal.
 */
using System.ComponentModel;

namespace Consumer.TefAbstractions
{
    public enum TiposAmbienteTef
    {
        [Description("Desenvolvimento")] Desenvolvimento = 0,
        [Description("Homologação")] Homologacao = 1,
        [Description("Produção")] Producao = 2
    }

    public enum TiposAmbienteTefCliente
    {
        [Description("Homologação")] Homologacao = (int)TiposAmbienteTef.Homologacao,
        [Description("Produção")] Producao = (int)TiposAmbienteTef.Producao
    }
}
