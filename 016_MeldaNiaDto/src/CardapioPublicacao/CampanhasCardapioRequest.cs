/*
 * Bundles a collection of MdCampanhaDto entries with a session identifier string for one request.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class CampanhasCardapioRequest
    {
        public ICollection<MdCampanhaDto> Campanhas { get; set; }

        public string IdentificadorSessao { get; set; }
    }
}
