/*
 * Carries product photos as raw image bytes, one FotoItemRequest per product, together with
 * optional paging data and a session identifier.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class FotosItensRequest
    {
        public PaginatedRequestData Pagination { get; set; }
        public ICollection<FotoItemRequest> Itens { get; set; }

        public string IdentificadorSessao { get; set; }
    }

    [Serializable]
    public class FotoItemRequest
    {
        public int? CodigoProduto { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        /// <summary>
        /// Holds raw image bytes, with no format field beside them.
        /// </summary>
        public byte[] ImagemProduto { get; set; }
        public string CodigoGuidProduto { get; set; }
        public string NomeProduto { get; set; }
    }
}
