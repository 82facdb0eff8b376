/*
 * Summarizes a closed order: code, closing time, total, document number, and the customer's
 * CNPJ/CPF and name as text.
 */
using System;

namespace Consumer.Services.Fiscal.UFs.SC
{
    public class PedidoDto
    {
        public int Codigo { get; set; }
        public DateTime DataFechamento { get; set; }
        public decimal ValorTotal { get; set; }
        public string NroDocumento { get; set; }
        public string CnpjCpfCliente { get; set; }
        public string NomeCliente { get; set; }
    }
}
