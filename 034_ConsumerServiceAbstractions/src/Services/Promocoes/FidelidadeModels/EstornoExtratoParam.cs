/*
 * Extends BaseParam with a Motivo string and the PermiteEstornoDebito flag, which defaults to
 * false.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class EstornoExtratoParam : BaseParam
    {
        public string Motivo { get; set; }
        public bool PermiteEstornoDebito { get; set; }
    }
}
