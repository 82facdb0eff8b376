/*
 * Bundles a collection of MdCupomDto entries with a session identifier string for one request.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class CuponsCardapioRequest
    {
        public ICollection<MdCupomDto> Cupons { get; set; }

        public string IdentificadorSessao { get; set; }
    }
}
