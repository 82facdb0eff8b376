/*
 * Sends restaurant images as raw bytes, a logo and a custom cover, plus a cover URL and a session
 * identifier.
 */
using System;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class FotosRestauranteRequest
    {
        public byte[] Logo { get; set; }
        public byte[] CapaCustom { get; set; }
        public string UrlCapa { get; set; }

        public string IdentificadorSessao { get; set; }
    }
}
