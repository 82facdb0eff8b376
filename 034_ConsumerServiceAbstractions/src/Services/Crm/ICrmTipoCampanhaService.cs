/*
 * Handles campaign types keyed by short codTipoCampanha: list, key-value list, select, save
 * returning short?, and delete. An active check returns bool?, which may carry null.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Crm
{
    public interface ICrmTipoCampanhaService
    {
        ListResponse<TipoCampanhaModel> Listar();
        ListResponse<KeyValuePair<short, string>> ListarChaveValor();
        SingleResponse<TipoCampanhaDto> Selecionar(short codTipoCampanha);
        SingleResponse<short?> Salvar(TipoCampanhaDto dto);
        IExecutionResponse Excluir(short codTipoCampanha);
        SingleResponse<bool?> VerificarAtivo(short codTipoCampanha);
    }
}
