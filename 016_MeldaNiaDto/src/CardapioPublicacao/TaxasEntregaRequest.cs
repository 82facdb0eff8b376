/*
 * Carries delivery fee areas (MdTaxaEntregaDto, each with optional polygon points and CEP ranges),
 * the two area-mode flags and optional paging, plus a session identifier.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class TaxasEntregaRequest
    {
        public bool HabilitarAreaEntregaPorRegiaoBairro { get; set; }
        public bool HabilitarAreaEntregaCepOpcional { get; set; }
        public PaginatedRequestData Pagination { get; set; }
        public ICollection<MdTaxaEntregaDto> TaxasEntrega { get; set; }

        public string IdentificadorSessao { get; set; }
    }
}
