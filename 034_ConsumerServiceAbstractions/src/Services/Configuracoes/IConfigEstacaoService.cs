/*
 * Stores, reads and deletes per-station string settings. Each setting is addressed either by a
 * ParametroEstacao or by station code, group and parameter name passed as separate values.
 */
using System.Collections.Generic;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoEstacaoModels;

namespace Consumer.ServiceAbstractions.Services.Configuracoes;

public interface IConfigEstacaoService
{
    IExecutionResponse Salvar(ParametroEstacao param, string valor);
	IExecutionResponse Salvar(short codEstacao, string grupo, string parametro, string valor);
	/// <summary>
	/// Writes several parameters of one group in one call. Each pair is a parameter name and its
	/// value.
	/// </summary>
	IExecutionResponse Salvar(short codEstacao, string grupo, List<KeyValuePair<string, string>> valores);
    SingleResponse<string> Selecionar(ParametroEstacao param);
	SingleResponse<string> Selecionar(short codEstacao, string grupo, string parametro);
	IExecutionResponse Excluir(ParametroEstacao param);
}
