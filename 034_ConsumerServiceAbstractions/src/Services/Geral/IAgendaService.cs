/*
 * Handles agendas keyed by short codAgenda and their days keyed by int codAgendaDia, and also
 * inherits ILoggable. Neither level has a delete call; instead, status is switched with a bool
 * ativo flag.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.AgendaModels;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface IAgendaService : ILoggable
    {
        ListResponse<AgendaModel> Listar();

        ListResponse<KeyValuePair<short, string>> ListarChaveValor();

        ListResponse<AgendaModel> Pesquisar(PesquisaAgendaParam param);

        SingleResponse<AgendaDto> Selecionar(short codAgenda);

        SingleResponse<bool> Validar(AgendaDto dto);

        SingleResponse<short?> Salvar(AgendaDto dto);

        IExecutionResponse AlterarStatus(short codAgenda, bool ativo);

        /// <summary>
        /// Returns bool? where Validar returns a plain bool, so the result here can also be null.
        /// </summary>
        SingleResponse<bool?> ValidarPeriodo(short codAgenda);

        ListResponse<AgendaDiaModel> ListarDias(short codAgenda);

        SingleResponse<AgendaDiaDto> SelecionarDia(int codAgendaDia);

        SingleResponse<int?> SalvarDia(AgendaDiaDto dto);

        IExecutionResponse AlterarStatusDia(int codAgendaDia, bool ativo);
    }
}
