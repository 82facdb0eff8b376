/*
 * Request data with group, CNPJ and a list of commands or fields that starts empty, never null.
 */
using System;
using System.Collections.Generic;

namespace MelvoLix.NFe
{
    public class DadosModoNFe
    {
        public String Grupo { get; set; }
        public String Cnpj { get; set; }

        public List<string> ComandoOuCampo { get; set; } = new List<string>();
    }
}
