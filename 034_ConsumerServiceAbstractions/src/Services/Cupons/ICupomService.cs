/*
 * Handles coupons keyed by int codCupom and their schedule entries keyed by int codCupomAgenda,
 * both listed per coupon.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.CupomModels;

namespace Consumer.ServiceAbstractions.Services.Cupons
{
    /// <summary>
    /// Define a funcoes vinculadas a cupons de desconto/fidelidade
    /// </summary>
    public interface ICupomService
    {
        SingleResponse<CupomModel> Selecionar(int codCupom);

        ListResponse<CupomAgendaModel> ListarAgenda(int codCupom);

        ListResponse<CupomAgendaExibicaoModel> ListarAgendaExibicao(int codCupom);

        /// <summary>
        /// Takes the coupon code together with the name, and takes origem as a string rather than
        /// as OrigensCupom.
        /// </summary>
        SingleResponse<bool> ValidarNome(int codCupom, string nome, string origem);

        /// <summary>
        /// Save returns the whole CupomModel rather than only a key.
        /// </summary>
        SingleResponse<CupomModel> Salvar(CupomModel dto);

        SingleResponse<CupomAgendaModel> SalvarAgenda(CupomAgendaModel dto);

        IExecutionResponse Excluir(int codCupom);

        IExecutionResponse ExcluirAgenda(int codCupomAgenda);
    }
}
