/*
 * Summarizes an open order: code, opening time, optional number and items value.
 */
using System;

namespace Consumer.Services.Fiscal.UFs.SC
{
    public class PedidoAbertoDto
    {
        public int Codigo { get; set; }
        public DateTime DataHoraAbertura { get; set; }
        public int? Numero { get; set; }
        public decimal ValorItens { get; set; }
    }
}
