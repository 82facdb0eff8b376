/*
 * Closing parameters for an order: a closing origin that defaults to the PDV interface, user and
 * contact codes, an optional fiado contact and the amount still missing.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.Services.Pedido
{
    public class FinalizacaoParam
    {
        public OrigemOperacao OrigemFechamento { get; set; } = OrigemOperacao.INTERFACE_PDV;
        public int CodigoUsuario { get; set; }
        public int CodigoContato { get; set; }
        public int? CodigoContatoFiado { get; set; }
        public decimal TotalFaltando { get; set; }
    }
}
