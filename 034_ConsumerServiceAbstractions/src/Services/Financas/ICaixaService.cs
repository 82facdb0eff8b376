using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.CaixaModels;
using CALVONO.Consumer.Data.Entities;
using System.Threading.Tasks;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    /// <summary>
    /// Define funçõoees vinculado a caixa
    /// </summary>
    public interface ICaixaService
    {
        /// <summary>
        /// Cria uma operação/movimentação no caixa
        /// </summary>
        IExecutionResponse CriarOperacao(int codCaixa, CriacaoOperacaoParam param);

        /// <summary>
        /// Pesquisa o caixa aberto do usuario informado
        /// </summary>
        SingleResponse<int?> PesquisarCaixaAberto(int codUsuario);

        /// <summary>
        /// Pesquisa operacao de caixa (movimentação)
        /// </summary>
        SingleResponse<CaixaOperacaoDto> PesquisaOperacaoCaixa(int codOperacao);

        /// <summary>
        /// Verifica se o código do usuario presente no caixa pode ser removido caso tenha vinculo no caixa
        /// </summary>
        /// <param name="value">codigo do usuario a ser removido</param>
        /// <param name="codigoUsuario">Codigo do usuario logado</param>
        IExecutionResponse ValidarExclusaoUsuario(int value, int codigoUsuario);

        /// <summary>
        /// The only async member. It returns the data entity CAIXA rather than a DTO.
        /// </summary>
        Task<CAIXA> SelecionarAsync(int codCaixa);
    }
}
