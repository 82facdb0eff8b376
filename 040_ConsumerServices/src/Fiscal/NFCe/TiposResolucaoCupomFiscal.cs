/*
 * Classifies the outcome of resolving a fiscal receipt, numbered 0 to 7. Outcomes run from no
 * request, a failed search or an empty search to an undefined state or an authorized, canceled or
 * rejected receipt.
 */
namespace Consumer.Services.Fiscal.NFCe
{
    public enum TiposResolucaoCupomFiscal
    {
        Nenhum = 0,
        NenhumaSolicitacaoEmissao = 1,
        ErroRealizacaoPesquisa = 2,
        PesquisaCupomComRetornoVazio = 3,
        SituacaoIndefinida = 4,
        CupomEncontradoAutorizado = 5,
        CupomEncontradoCancelado = 6,
        CupomEncontradoRejeitadoOuDenenado = 7,
    }
}
