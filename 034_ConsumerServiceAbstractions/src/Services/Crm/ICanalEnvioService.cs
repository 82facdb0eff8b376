/*
 * Lists send channels either in full or as short-code and name pairs, and selects one channel by
 * its short code.
 */
using System.Collections.Generic;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm.CanalEnvio;

namespace Consumer.ServiceAbstractions.Services.Crm;

public interface ICanalEnvioService
{
	ListResponse<CanalEnvioModel> Listar();
	ListResponse<KeyValuePair<short, string>> ListarChaveValor();
	SingleResponse<CanalEnvioDto> Selecionar(short codCanalEnvio);
}
