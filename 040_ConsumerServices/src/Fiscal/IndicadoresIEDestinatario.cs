/*
 * Short-backed enum for the recipient IE indicator. Its values are 1, 2 and 9, so 0 and 3 to 8
 * name no member.
 */
using System.ComponentModel;

namespace Consumer.Services.Fiscal
{
    public enum IndicadoresIEDestinatario : short
    {
        [Description("Contribuinte")]
        Contribuinte = 1,

        [Description("Contribuinte isento de Inscrição")]
        ContribuinteIsento = 2,

        [Description("Não Contribuinte")]
        NaoContribuinte = 9,
    }
}
