/*
 * Handles campaigns at two levels: campaigns keyed by int codCampanha, and campaign clients keyed
 * by int codCampanhaCliente, with calls across all campaigns of a client keyed by codCliente.
 * Reads come back wrapped in ListResponse or SingleResponse. Calls that change state and return no
 * value give an IExecutionResponse. Save and create calls return SingleResponse<int?>, so the
 * wrapped value can be null.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using Consumer.ServiceAbstractions.Services.Crm.StatusCampanha;
using Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Crm
{
    public interface ICrmCampanhaService
    {
        ListResponse<CampanhaModel> Listar();
        ListResponse<CampanhaModel> ListarTodasCampanhas();
        ListResponse<KeyValuePair<int, string>> ListarChaveValor();
        ListResponse<CampanhaModel> Pesquisar(PesquisaCampanhaParam param);
        SingleResponse<CampanhaDto> Selecionar(int codCampanha);
        SingleResponse<bool> ValidarNomeCampanha(CampanhaDto dto);
        SingleResponse<bool> Validar(CampanhaDto dto);
        SingleResponse<int?> Salvar(CampanhaDto dto);
        /// <summary>
        /// Passing Aberta is the same as passing Pausada (value 2), and passing Finalizada is the
        /// same as passing Excluida (value 4).
        /// </summary>
        IExecutionResponse AlterarStatus(int codCampanha, CampanhaStatus status);
        /// <summary>
        /// Takes an array of TiposCampanha, so several campaign types go into one call;
        /// ContarEnviosPorTipo takes the same array shape.
        /// </summary>
        IExecutionResponse ConcluirEnviadas(TiposCampanha[] tiposCampanha);
        SingleResponse<ResumoCampanha> ObterInfoEnvio(int codCampanha);
        SingleResponse<int?> ContarEnviosPorTipo(TiposCampanha[] tipos);
        ListResponse<CampanhaVariavelModel> ListarVariaveis();
        ListResponse<CampanhaClienteModel> ListarCliente(int codCampanha);
        ListResponse<CampanhaClienteModel> PesquisarCliente(int codCampanha, PesquisaClienteParam param);
        SingleResponse<CampanhaClienteDto> SelecionarCliente(int codCampanhaCliente);
        SingleResponse<int?> SalvarCliente(CampanhaClienteDto dto);
        SingleResponse<int?> CriarCliente(CampanhaClienteDto dto);
        /// <summary>
        /// momento is a nullable DateTime, so callers may pass null here.
        /// </summary>
        IExecutionResponse RegistrarEnvioCliente(int codCampanhaCliente, System.DateTime? momento);
        IExecutionResponse InativarCliente(int codCampanhaCliente, InativacaoParam param);
        IExecutionResponse InativarCampanhasCliente(int codCliente);
        ListResponse<KeyValuePair<int, string>> ListarCampanhasCliente(int codCliente);
        SingleResponse<int?> SalvarEnvio(CampanhaEnvioDto dto);
    }
}
