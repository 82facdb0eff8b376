/*
 * Holds the recipient block of a fiscal note: document numbers, name, tax registrations, contact
 * fields and a nested address object. Its text fields carry OptionalRequired attributes that share
 * one group label and all pass false as the first argument, while most address fields pass true.
 */
namespace MelvoLix.Commom
{
    using MelvoLix.Commom.NFeNFCe;
    using CALVONO.Common.Attributes;
    using CALVONO.Common.Fiscal;

    public class NFeBlocoEDestinatario
    {
        private const string GrupoDestinatario = "Destinatário";

        /// <summary>
        /// This is a public field rather than a property, and nothing here creates it, so it stays
        /// null until a caller assigns it.
        /// </summary>
        public NFeBlocoEEnderDest EnderecoDestinatario;

        public IndicadoresPresenca IndicadorPresenca { get; set; }

        public TiposDocumentoDestinatario TipoDocumentoDestinatario { get; set; }

        public int? CodigoContato { get; set; }

        [OptionalRequired(false, 14, 14, GrupoDestinatario)]
        public string CNPJ_E02 { set; get; }

        [OptionalRequired(false, 11, 11, GrupoDestinatario)]
        public string CPF_E03 { set; get; }

        [OptionalRequired(false, 5, 20, GrupoDestinatario)]
        public string idEstrangeiro_E03a { set; get; }

        [OptionalRequired(false, 2, 60, GrupoDestinatario)]
        public string xNome_E04 { set; get; }

        public short indIEDest_E16a { get; set; }

        [OptionalRequired(false, 2, 14, GrupoDestinatario)]
        public string IE_E17 { set; get; }

        [OptionalRequired(false, 1, 15, GrupoDestinatario)]
        public string IM_E18a { set; get; }

        [OptionalRequired(false, 1, 60, GrupoDestinatario)]
        public string email_E19 { set; get; }
    }
}
