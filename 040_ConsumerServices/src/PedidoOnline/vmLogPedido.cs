/*
 * Holds one order and its items for a log record: origin, status, machine and version, plus name,
 * detail code, quantity and complement count for each item. Itens starts as an empty list, and
 * QuantidadeItens is set separately rather than counted from it.
 */
using System.Collections.Generic;

namespace Consumer.Services.PedidoOnline
{
    internal class vmLogPedido
    {
        public string Origem { get; set; }
        public int CodigoPedido { get; set; }
        public string Status { get; set; }
        public string Maquina { get; set; }
        public string Versao { get; set; }
        public int QuantidadeItens { get; set; }
        public List<vmLogItem> Itens { get; set; } = new List<vmLogItem>();
    }

    internal class vmLogItem
    {
        public string Nome { get; set; }
        public int CodigoDetalhe { get; set; }
        public decimal? Quantidade { get; set; }
        public int QuantidadeComplementos { get; set; }
    }
}
