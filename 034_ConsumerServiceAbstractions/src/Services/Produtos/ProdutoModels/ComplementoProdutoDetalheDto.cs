/*
 * Holds one complement with a description, a value and GUID strings; the two nullable dates stay
 * null unless a pause or delete time is set.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels
{
    public class ComplementoProdutoDetalheDto
    {
        public string Descricao { get; set; }
        public string CodigoGuidOpcao { get; set; }
        public decimal Valor { get; set; }
        public string CodigoGuid { get; set; }
        public DateTime? DataPausado { get; set; }
        public DateTime? DataDelete { get; set; }

    }
}
