/*
 * Asks whether a promotion applies to a product detail and quantity; IgnorarItensOpcaoResposta
 * defaults to true unless a caller sets it false.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels
{
    public class VerificarPromocaoAplicadaParam
    {
        public PromocaoAtiva Promocao { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public decimal Quantidade { get; set; }
        public TiposVerificacao TipoVerificacao { get; set; }
        public bool IgnorarItensOpcaoResposta { get; set; } = true;
    }
}
