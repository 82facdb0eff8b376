/*
 * Request body naming an order by Guid and integer code, with its new status code and notes.
 */
using System;

namespace MeldaNia.Dto
{
    public class AtualizarStatusPedidoRequest
    {
        public Guid GuidPedido { get; set; }
        public int CodigoPedidoFirebird { get; set; }
        public int CodigoStatus { get; set; }
        public string Observacoes { get; set; }
    }
}
