/*
 * Carries a page of MdCardapioItemDto menu items with its PaginatedRequestData and a session
 * identifier.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class ItensCardapioRequest
    {
        public string IdentificadorSessao { get; set; }
        public PaginatedRequestData Pagination { get; set; }
        public ICollection<MdCardapioItemDto> Itens { get; set; }
    }
}
