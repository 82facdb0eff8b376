/*
 * DANFE print formats from zero, which generates nothing, through five; Retrato is an alias equal
 * to NormalRetrato.
 */
namespace MelvoLix.NFe
{
    public enum FormatosImpressaoDanfe : byte
    {
        SemGeracaoDanfe = 0,

        NormalRetrato = 1,

        NormalPaisagem = 2,

        Simplificado = 3,

        NFCe = 4,

        NFCeMensagemEletronica = 5,
        Retrato = NormalRetrato,
    }
}
