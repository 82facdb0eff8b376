/*
 * Note situations whose Description holds the uppercase status text. Nenhum is zero with an empty
 * description, and the others count up implicitly from one in declaration order.
 */
namespace MelvoLix
{
    using System.ComponentModel;

    public enum SituacoesNFSaaS
    {
        [Description("")]
        Nenhum = 0,

        [Description("AUTORIZADA")]
        Autorizada,

        [Description("CANCELADA")]
        Cancelada,

        [Description("ENVIADA")]
        Enviada,

        [Description("REGISTRADA")]
        Registrada,

        [Description("REJEITADA")]
        Rejeitada,

        /// <summary>
        /// Later members continue the implicit sequence, so inserting a member above them shifts
        /// every later number.
        /// </summary>
        [Description("INUTILIZADA")]
        Inutilizada,

        [Description("RECEBIDA")]
        Recebida,

        [Description("DENEGADA")]
        Denegada,
    }
}
