/*
 * Parameter object holding an observation text and two lists of order view models, one for the
 * regular queue and one for scheduled orders.
 */
using Consumer.ServiceAbstractions.Services.All;
using System.Collections.Generic;

namespace Consumer.Services.PedidoOnline.Modelos
{
    public class LimpezaFilaParam : BaseParam
    {
        public string Observacao { get; set; }
        public List<PedidoOnlineViewModel> Fila { get; set; }
        public List<PedidoOnlineViewModel> FilaAgendados { get; set; }
    }
}
