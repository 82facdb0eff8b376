/*
 * Campaign contract. It checks a contact's campaign balance, posts an item redemption against that
 * balance, and lists active campaign codes. It also tells whether an order has cashback and
 * summarizes a contact's statement by campaign type.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels;
using System;

namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public interface ICampanhaService
    {
        SingleResponse<SaldoCampanhaResposta> ValidarSaldoCampanha(Int32 codCampanhaContato);
        IExecutionResponse LancarResgateItem(Int32 codCampanhaContato, LancarResgateItemParam resgateParam);
        ListResponse<Int32> SelecionarCampanhaAtiva();
        SingleResponse<Boolean> VerificarCashbackCampanha(Int32 codPedido);
        ListResponse<ResumoExtratoCampanha> SelecionarResumosPorTipo(Int32 codContato, TiposCampanhaFidelidade tipo);
    }
}
