/*
 * Question lookups for a product detail's wizard. The Int32 codes returned by
 * SelecionarCodigoPerguntas are the keys that the question, options, instructions and validation
 * members take. Options are further filtered by a WizardTiposRespostas value.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using Consumer.ServiceAbstractions.Services.Produtos.PerguntaModels;
using System;
using System.Collections.Generic;

using PxConsumerData = CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public interface IPerguntaService
    {
        SingleResponse<Boolean?> VerificarWizardHabilitado(Int32 codProdutoDetalhe);
        ListResponse<Int32> SelecionarCodigoPerguntas(Int32 codProdutoDetalhe);
        SingleResponse<PerguntaModel> SelecionarPergunta(Int32 codPergunta);
        SingleResponse<PerguntaOpcaoModel> SelecionarOpcao(Int32 codOpcao);
        ListResponse<PerguntaOpcaoModel> ListarOpcoes(Int32 codPergunta, PxConsumerData.WizardTiposRespostas tipoResposta);
        SingleResponse<String> ObterInstrucoes(Int32 codPergunta);
        /// <summary>
        /// Checks the chosen answers against one question and returns a nullable Boolean in the
        /// response.
        /// </summary>
        SingleResponse<Boolean?> ValidarPergunta(Int32 codPergunta, List<WizardRespostaEscolhida> respostasEscolhidas);
    }
}
