/*
 * Holds intermediary note data plus an Existe flag; both are set independently.
 */
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;

namespace Consumer.Services.Fiscal
{
    public class DadosIntermediadorResp
    {
        public bool Existe { get; set; }
        public NFeInfoIntermediador Intermediador { get; set; }
    }
}
