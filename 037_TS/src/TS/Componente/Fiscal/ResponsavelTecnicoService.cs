/*
 * Looks up, in a fixed table built in code, whether a state requires the technical responsible
 * group (ZD) and whether that applies only to the test environment. The match is exact and
 * case-sensitive: "PR" is found, but "pr" or a state missing from the table returns null, which
 * the caller treats as not required.
 */
using System.Collections.Generic;
using System.Linq;

namespace TS.Componente.Fiscal
{
    public class UFResponsavelTecnico
    {
        public string UF { get; set; }
        public bool RequerGrupoZD { get; set; }
        public bool RequerIdentificadorZD { get; set; }
        /// <summary>
        /// When this is true, the caller skips the group in production. It is false in every entry
        /// of the table.
        /// </summary>
        public bool SomenteHomologacao { get; set; }
    }

    public class ResponsavelTecnicoService
    {
        public static UFResponsavelTecnico VerificarObrigatoriedadeResponsavel(string uf)
        {
            // The list is built again on every call, so changing the table here changes the result
            // at once.
            return new List<UFResponsavelTecnico>
            {
                new UFResponsavelTecnico { UF = "AM", RequerGrupoZD = true, RequerIdentificadorZD = false, SomenteHomologacao = false },
                new UFResponsavelTecnico { UF = "MS", RequerGrupoZD = true, RequerIdentificadorZD = false, SomenteHomologacao = false },
                new UFResponsavelTecnico { UF = "PE", RequerGrupoZD = true, RequerIdentificadorZD = false, SomenteHomologacao = false },
                new UFResponsavelTecnico { UF = "PR", RequerGrupoZD = true, RequerIdentificadorZD = false, SomenteHomologacao = false },
                new UFResponsavelTecnico { UF = "SC", RequerGrupoZD = true, RequerIdentificadorZD = false, SomenteHomologacao = false },
                new UFResponsavelTecnico { UF = "TO", RequerGrupoZD = true, RequerIdentificadorZD = false, SomenteHomologacao = false }
            }
            .FirstOrDefault(r => r.UF == uf);
        }
    }
}
