/*
 * One order line, shaped as a tree. Complements sit in MdItensFilhosDto as items of this same
 * type, alongside a nullable CodigoPai. Values are stored per unit, so a line total needs
 * Quantidade.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace MeldaNia.Dto
{
    public class MdPedidoItemDto

    {
        public long Codigo { get; set; }
        public long? CodigoPai { get; set; }
        public long? CodigoCardapioItem { get; set; }
        public string CodigoGuidCardapioItem { get; set; }
        public int CodigoProdutoDetalhe { get; set; }

        public int CodigoTipoProduto { get; set; }
        public string NomeProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorCustoUnitario { get; set; }
        public decimal ValorUnitario { get; set; }
        public string Observacoes { get; set; }
        public DateTime DataInsert { get; set; }

        //lista de complementos deste item do pedido
        public List<MdPedidoItemDto> MdItensFilhosDto { get; set; }

    }
}
