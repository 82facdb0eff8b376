/*
 * Identifies one station parameter by station code, group and parameter name.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoEstacaoModels;

public interface IParametroEstacao
{
	short CodigoEstacao { get; set; }
	string Grupo { get; set; }
	string Parametro { get; set; }
}
