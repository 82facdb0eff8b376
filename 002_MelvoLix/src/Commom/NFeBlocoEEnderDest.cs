/*
 * Describes the recipient's address as string fields tagged with OptionalRequired under the same
 * group label as the recipient block, which holds an instance in a public field. Street, number,
 * district, municipality code, municipality name and state pass true as the first argument.
 * Complement, postal code and phone pass false.
 */
namespace MelvoLix.Commom
{
    using CALVONO.Common.Attributes;

    public class NFeBlocoEEnderDest
    {
        private const string GrupoDestinatario = "Destinatário";

        [OptionalRequired(true, 2, 60, GrupoDestinatario)]
        public string xLgr_E06 { get; set; }

        [OptionalRequired(true, 1, 60, GrupoDestinatario)]
        public string nro_E07 { get; set; }

        [OptionalRequired(false, 1, 60, GrupoDestinatario)]
        public string xCpl_E08 { get; set; }

        [OptionalRequired(true, 2, 60, GrupoDestinatario)]
        public string xBairro_E09 { get; set; }

        [OptionalRequired(true, 7, 7, GrupoDestinatario)]
        public int? cMun_E10 { get; set; }

        [OptionalRequired(true, 2, 60, GrupoDestinatario)]
        public string xMun_E11 { get; set; }

        [OptionalRequired(true, 2, 2, GrupoDestinatario)]
        public string UF_E12 { get; set; }

        [OptionalRequired(false, 8, 8, GrupoDestinatario)]
        public string CEP_E13 { get; set; }

        /// <summary>
        /// Country code and name carry no attribute, so attribute-driven checks skip them, and the
        /// code reads zero when unset.
        /// </summary>
        public int cPais_E14 { get; set; }

        public string xPais_E15 { get; set; }

        [OptionalRequired(false, 6, 14, GrupoDestinatario)]
        public string fone_E16 { get; set; }
    }
}
