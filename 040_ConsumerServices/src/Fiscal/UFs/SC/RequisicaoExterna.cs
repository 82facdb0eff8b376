/*
 * Links an order code to an external origin, the code used there, a status text and an insertion
 * time.
 */
using System;

namespace Consumer.Services.Fiscal.UFs.SC
{
    public class RequisicaoExterna
    {
        public int CodigoPedido { get; set; }
        public string Origem { get; set; }
        public string CodigoOrigem { get; set; }
        public string Status { get; set; }
        public DateTime DataInsercao { get; set; }
    }
}
