/*
 * ISS exigibility codes stored in a byte and numbered one to seven with no zero member, so a
 * default value matches no name.
 */
namespace MelvoLix.NFSe
{
    public enum ExigibilidadesISS : byte
    {
        Exigivel = 1,

        NaoIncidencia = 2,

        Isencao = 3,

        Exportacao = 4,

        Imunidade = 5,

        ExigibilidadeSuspensaDecisaoJudicial = 6,

        ExigibilidadeSuspensaProcessoAdministrativo = 7,
    }
}
