/*
 * Declares the synchronization operations: check whether the identifier is empty, assign one, list
 * pending items, record when a sync starts and ends, update the base version, and redo the sync
 * for chosen tables or for everything.
 */
using System.Collections.Generic;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.ConnectCmd;
using Consumer.ServiceAbstractions.Services.Connect.ConnectModels;

namespace Consumer.ServiceAbstractions.Services.Connect;

public interface IConnectService
{
    /// <summary>
    /// The result is bool?, so it can carry null as well as true or false.
    /// </summary>
    SingleResponse<bool?> VerificarIdVazio();
    IExecutionResponse AtribuirIdentificador(AtribuicaoIdentificadorParam param);
    ListResponse<PendenciaSincronizacaoInfo> ListarPendencias();
    SingleResponse<bool> VerificarSincronizacaoPendente();
    IExecutionResponse AtualizarVersaoBase(AtualizacaoBaseParam param);
    IExecutionResponse RegistrarInicioSincronizacao();
    IExecutionResponse RegistrarTerminoSincronizacao();
    IExecutionResponse AtualizarSolicitacaoExclusao(bool preencher);
    Dictionary<string, string> ListarOpcoesRefazer();
    IExecutionResponse RefazerSincronizacao(string[] tabelas);
    IExecutionResponse RefazerTodaSincronizacao(string descricaoComplementar);
}
