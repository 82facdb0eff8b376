using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.CategoriaContaModels;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    /// <summary>
    /// Define funções de serviço para a classificação de pagamentos
    /// </summary>
    public interface ICategoriaContaService
    {
        /// <summary>
        /// Exclui a categoria informada
        /// </summary>
        /// <param name="codCategoria">Código da categoria a ser excluída</param>
        /// <param name="param">Parâmetros adicionais de exclusão</param>
        IExecutionResponse Excluir(int codCategoria, ExclusaoCategoriaParam param);
    }
}
