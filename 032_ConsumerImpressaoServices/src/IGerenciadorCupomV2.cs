/*
 * Contract for creating coupon settings, summary parameters and content managers, either graphic
 * or text (the text one takes a quebrarLinha flag). It also creates the three V2 coupon builders:
 * account, delivery person and cash operation.
 */
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;

namespace Consumer.Impressao.Services
{
    public interface IGerenciadorCupomV2
    {
        CupomSettings CriarCupomSettings();

        ImpressaoParam CriarParam();

        GerenciadorConteudo CriarGerenciadorConteudo(ICupom cupom);

        GerenciadorConteudo CriarGerenciadorConteudoTexto(ICupom cupom, bool quebrarLinha);

        CupomContaV2 CriarCupomConta(CupomSettings settings);

        CupomEntregadorV2 CriarCupomEntregador(CupomSettings settings);

        CupomOperacaoV2 CriarCupomOperacao(CupomSettings settings);

        ResumoContaParam CriarResumoContaParam();

        ResumoOperacaoCaixaParam CriarResumoOperacaoCaixaParam();
    }
}
