/*
 * Special tax regime codes in a byte, running from zero for none through eight, so a default value
 * reads as Nenhum.
 */
namespace MelvoLix.NFSe
{
    public enum RegimesEspeciaisTributacao : byte
    {
        Nenhum = 0,

        MicroempresaMunicipal = 1,

        Estimativa = 2,

        SociedadeProfissionais = 3,

        Cooperativa = 4,

        MicroempresarioIndividual_MEI = 5,

        MicroempresarioEmpresaPequenoPorte_ME_EPP = 6,

        LucroReal = 7,

        LucroPresumido = 8
    }
}
