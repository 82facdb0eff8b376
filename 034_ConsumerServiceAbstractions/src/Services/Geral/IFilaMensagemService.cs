/*
 * Message-queue calls, also ILoggable: lookups and typed inserts take a tag string and a nome
 * string, while delete, restart and expire each act on one message by its string id.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    /// <summary>
    /// Define serviço para manipulação da fila de mensagens.
    /// </summary>
    public interface IFilaMensagemService : ILoggable
    {
        ListResponse<MensagemInfo> Pesquisar(PesquisaPeriodoParam param);

        ListResponse<MensagemInfo> PesquisarFila(PesquisaFilaParam param);

        ListResponse<MensagemInfo> ListarFila(ListagemFilaParam param);

        SingleResponse<MensagemInfo> SelecionarPrimeira(string tag);

        SingleResponse<bool?> VerificarExistencia(string tag, string nome);

        /// <summary>
        /// Returns a count as int? where VerificarExistencia, taking the same tag and nome, returns
        /// only a bool?.
        /// </summary>
        SingleResponse<int?> ContarExistencia(string tag, string nome);

        IExecutionResponse InserirMensagem(NovaMensagemDto dto);

        /// <summary>
        /// Generic overload that takes a payload of any type T, with a tag and a nome, in place of
        /// a NovaMensagemDto.
        /// </summary>
        IExecutionResponse InserirMensagem<T>(string tag, string nome, T elto);

        IExecutionResponse Excluir(string id);

        IExecutionResponse Reiniciar(string id);

        IExecutionResponse Expirar(string id, string observacao);
    }
}
