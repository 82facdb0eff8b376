/*
 * Holds one line of an open order. DataExclusao is nullable, so unlike the other fields it may be
 * left unset.
 */
using System;

namespace Consumer.Services.Fiscal.UFs.SC
{
    public class PedidoAbertoItemDto
    {
        public int Codigo { get; set; }
        public int CodigoPDVProduto { get; set; }
        public DateTime? DataExclusao { get; set; }
        public string NomeProduto { get; set; }
        public string Unidade { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
    }
}
