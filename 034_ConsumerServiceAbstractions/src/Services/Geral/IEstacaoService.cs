using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.EstacaoModels;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    /// <summary>
    /// Define serviço de manipulação da estação pedido
    /// </summary>
    public interface IEstacaoService
    {
        /// <summary>
        /// Workstation ids are short throughout this service.
        /// </summary>
        ListResponse<EstacaoModel> Listar();

        ListResponse<KeyValuePair<short, string>> ListarChaveValor();

        /// <summary>
        /// Busca na lista de estações a que tem o mesmo nome
        /// </summary>
        /// <param name="nomeEstacao">Nome que deve ser procurado</param>
        /// <returns>Retorna se não existir cadastra um novo registro</returns>
        SingleResponse<short?> SelecionarOuCadastrar(string nomeEstacao);
    }
}
