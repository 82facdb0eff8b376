/*
 * Environment choices for service parameters; two aliases reuse the SAT values, so they select the
 * same branches.
 */
namespace MelvoLix
{
    public enum TiposAmbienteTecnoSpeed
    {
        ConfiguracaoConsumer = 0,

        ClienteReal = 1,

        Teste = 2,

        SatCFeControlID = 3,

        SatMFeTanca = 4,

        Controlware = SatCFeControlID,

        Tanca = SatMFeTanca
    }
}
