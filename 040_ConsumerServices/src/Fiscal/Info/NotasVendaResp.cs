/*
 * Wraps the single NFeInfo note returned for a sale.
 */
using Consumer.Services.Fiscal.Info.Modelos;

namespace Consumer.Services.Fiscal.Info
{
    public class NotasVendaResp
    {
        public NFeInfo Nota { get; set; }
    }
}
