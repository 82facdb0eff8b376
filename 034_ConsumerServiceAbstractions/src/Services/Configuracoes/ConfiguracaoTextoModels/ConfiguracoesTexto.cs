/*
 * Keys for stored text settings. MeldaNiaAuth shares value 0 with MeldaniaAuthID.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels;

public enum ConfiguracoesTexto
{
    MeldaniaAuthID = 0,
    ConsumerAuthCredentials = 1,
    ConsumerAuthAccessToken = 2,
    ConsumerAuthRefreshToken = 3,
    MeldaNiaAuth = MeldaniaAuthID
}
