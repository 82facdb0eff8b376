/*
 * Types for a customer ranking. ClienteInfo holds one customer's totals, order count, ticket and
 * last purchase. RankingClientesPainel holds a new-customer figure and a top list that starts
 * empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas.MeuDelivery
{
    public class ClienteInfo
    {
        public int CodigoContato { get; set; }
        public string Nome { get; set; }
        public DateTime Cadastro { get; set; }
        public decimal ValorTotal { get; set; }
        public int Quantidade { get; set; }
        /// <summary>
        /// This is an int, so it holds whole values only, even though ValorTotal is a decimal.
        /// </summary>
        public int TicketMedio { get; set; }
        public DateTime UltimaCompra { get; set; }
    }

    public class RankingClientesPainel
    {
        public decimal ClientesNovos { get; set; }
        public List<ClienteInfo> TopClientes { get; set; } = new List<ClienteInfo>();
    }
}
