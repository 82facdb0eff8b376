/*
 * Holds query parameters for notes: group, CNPJ, requested fields, ordering, origin, view and
 * name/value filter pairs. Both lists start empty rather than null, so they can be added to
 * directly.
 */
using CALVONO.Common.Fiscal;
using System.Collections.Generic;

namespace MelvoLix.NFe
{
    public class DadosConsultaNFe
    {
        public List<string> Campos { get; set; } = new List<string>();
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string Ordem { get; set; }
        public byte Origem { get; set; }
        public string Visao { get; set; }

        public List<KeyValuePair<string, string>> Filtro { get; set; } = new List<KeyValuePair<string, string>>();

    }
}
