/*
 * Carries an order together with a true or false eligibility flag and a text reason.
 */
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fidelidade
{
    public class PedidoAptoDto
    {
        public bool Apto { get; set; }

        public string Motivo { get; set; }

        public PEDIDOS Pedido { get; set; }
    }
}
