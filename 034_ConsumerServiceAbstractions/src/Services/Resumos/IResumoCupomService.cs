/*
 * Contract for building three summary results: one from an operation code plus a parameter object,
 * one from an order code plus a parameter object, and one from an order code alone.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;

namespace Consumer.ServiceAbstractions.Services.Resumos
{
    public interface IResumoCupomService
    {
        SingleResponse<ResumoOperacaoInfo> CriarResumoOperacao(int codOperacao, ResumoOperacaoCaixaParam param);
        SingleResponse<ResumoContaInfo> CriarResumoConta(int codPedido, ResumoContaParam param);
        SingleResponse<ResumoEntregadorInfo> CriarResumoEntregador(int codPedido);
    }
}
