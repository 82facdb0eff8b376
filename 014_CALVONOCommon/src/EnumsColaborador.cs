/*
 * Enums for remote-access availability, collaborator roles and login type; each login type carries
 * a Description text.
 */
namespace CALVONO.Common
{
    public enum AcessoRemotoDisponibilidade
    {
        Plantao = 0,
        Normal = 1,
        Indisponivel = 2
    }

    /// <summary>
    /// Roles start at 1, so a default 0 names no role. Delivery shares the value 3 with Entregador.
    /// </summary>
    public enum FuncoesColaborador
    {
        Supervisor = 1,
        Atendente = 2,
        Entregador = 3,

        // Nomes que os callers usam.
        Delivery = Entregador
    }

    public enum TipoLogin
    {
        [System.ComponentModel.Description("Default")]
        Local = 0,

        [System.ComponentModel.Description("Facebook")]
        Facebook = 1,

        [System.ComponentModel.Description("Google")]
        Google = 2
    }
}
