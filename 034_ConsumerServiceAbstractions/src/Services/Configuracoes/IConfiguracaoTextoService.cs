/*
 * Saves, reads and deletes text settings keyed by ConfiguracoesTexto. Values are always read back
 * as strings.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels;

namespace Consumer.ServiceAbstractions.Services.Configuracoes;

public interface IConfiguracaoTextoService
{
    IExecutionResponse Salvar(ConfiguracoesTexto config, string valor);
    SingleResponse<string> RetornarConfiguracao(ConfiguracoesTexto config);
    IExecutionResponse Excluir(ConfiguracoesTexto config);
}
