/*
 * Collects the outcomes of processing notes: imported, updated and ignored identifiers, messages,
 * and a nothing-found flag.
 */
using System.Collections.Generic;
using Consumer.Services.Fiscal.Info;

namespace Consumer.Services.Fiscal
{
    public class ResultadoProcessamentoNota
    {
        public ListaIdentificadorNota NotasImportadas { get; set; }
            = new ListaIdentificadorNota();
        public ListaIdentificadorNota NotasAtualizadas { get; set; }
            = new ListaIdentificadorNota();
        public ListaIdentificadorNota NotasIgnoradas { get; set; }
            = new ListaIdentificadorNota();
        /// <summary>
        /// Every collection starts non-null, so items can be added at once; Mensagens is a public
        /// field, not a property.
        /// </summary>
        public List<string> Mensagens = new List<string>();
        public bool NenhumItemEncontrado { get; set; }
    }
}
