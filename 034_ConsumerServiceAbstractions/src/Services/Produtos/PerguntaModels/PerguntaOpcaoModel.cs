/*
 * Describes one option of a question, which points at a product detail or a product through
 * nullable codes. Data annotations cap Observacao and ObservacaoCupom at 40 characters and
 * Descricao at 255. PrecoDescricao and RespostaDescricao carry no limit.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Produtos.PerguntaModels
{
    public class PerguntaOpcaoModel
    {
        public int Codigo { get; set; }
        public int? CodigoProdutoDetalhe { get; set; }
        public int? CodigoProduto { get; set; }
        [StringLength(40)]
        public string Observacao { get; set; }
        [StringLength(40)]
        public string ObservacaoCupom { get; set; }
        public decimal QtdMin { get;set; }
        public decimal QtdMax { get; set; }
        public decimal MultiploDe { get; set; }
        public decimal? PrecoPromo { get; set; }
        public decimal? PrecoVenda { get; set; }
        [StringLength(255)]
        public string Descricao { get; set; }
        public string PrecoDescricao { get; set; }
        public string RespostaDescricao { get; set; }
    }
}
