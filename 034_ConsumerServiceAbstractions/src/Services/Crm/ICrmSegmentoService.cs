/*
 * Handles segments keyed by short codSegmento and their configuration rows keyed by int
 * codSegmentoConfig. A config row can be selected by its own key, or by segment plus
 * nomeParametro, optionally with a FilterOperators value added. Segment saves return short? and
 * config saves return int?.
 */
using Consumer.Abstractions.Data.Filters;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm.Segmentos;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Crm
{
    public interface ICrmSegmentoService
    {
        ListResponse<SegmentoModel> Listar();
        ListResponse<KeyValuePair<short, string>> ListarChaveValor();
        SingleResponse<SegmentoDto> Selecionar(short codSegmento);
        SingleResponse<short?> Salvar(SegmentoDto dto);
        IExecutionResponse Excluir(short codSegmento);
        ListResponse<SegmentoConfigModel> ListarConfig(short codSegmento);
        SingleResponse<SegmentoConfigDto> SelecionarConfig(int codSegmentoConfig);
        SingleResponse<SegmentoConfigDto> SelecionarConfig(short codSegmento, string nomeParametro);
        SingleResponse<SegmentoConfigDto> SelecionarConfig(short codSegmento, string nomeParametro, FilterOperators filerOp);
        SingleResponse<int?> SalvarConfig(SegmentoConfigDto dto);
        IExecutionResponse ExcluirConfig(int codSegmentoConfig);
    }
}
