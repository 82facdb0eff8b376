/*
 * Contract for a product detail's wizard. CriarListaEscolhas builds an EscolhaRespostasModel from
 * the chosen answers and parts, and CriarResumo takes that same model to produce the summary.
 * FormatarRespostasParaInsercao turns answers into item structures for insertion.
 */
using System.Collections.Generic;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IWizardService
    {
        SingleResponse<EscolhaRespostasModel> CriarListaEscolhas(
            int codProdutoDetalhe,
            List<WizardRespostaEscolhida> respostasEscolhidas,
            List<WizardRespostaEscolhida> partesEscolhidas);

        ListResponse<RespostaView> CriarResumo(EscolhaRespostasModel respostas);

        ListResponse<ItemEstruturaModel> FormatarRespostasParaInsercao(FormatacaoRespostaParam param);
    }
}
