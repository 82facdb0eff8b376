/*
 * Describes a product along with its category, prices, stock data and flags. Two read-only
 * properties are worked out on each read: one builds a price label, and the other sets an
 * unavailability flag by querying configuration.
 */
using Consumer.Resources.Mobile.Comanda;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class ProdutoPartialViewModel
    {
        [Display(Name = "CodigoCategoria", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public int CodigoCategoria { get; set; }

        [Display(Name = "NomeCategoria", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public string NomeCategoria{ get; set; }

        [Display(Name = "CodigoProduto", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public int CodigoProduto { get; set; }

        [Display(Name = "NomeProduto", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public string NomeProduto { get; set; }

        [Display(Name = "DescricaoProduto", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public string DescricaoProduto { get; set; }

        [Display(Name = "UnidadeComercializacao", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public string UnidadeComercializacao { get; set; }

        [Display(Name = "Personalizavel", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public bool Personalizavel { get; set; }

        [Display(Name = "PrecoCusto", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public decimal? PrecoCusto { get; set; }

        [Display(Name = "PrecoVenda", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public decimal? PrecoVenda { get; set; }

        /// <summary>
        /// The "C" format uses the current culture's currency pattern, so the same 12.5 renders
        /// differently from one culture to another; a null price shows the literal text instead.
        /// </summary>
        [Display(Name = "PrecoVendaFormatado", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public string PrecoVendaFormatado => PrecoVenda.HasValue ? PrecoVenda.Value.ToString("C") : "Vários";

        [Display(Name = "QtdEstoque", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public decimal? QtdEstoque { get; set; }

        [Display(Name = "EstoqueControlado", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public bool EstoqueControlado { get; set; }

        /// <summary>
        /// Evaluates left to right and stops early. A product without stock control, or with stock
        /// above zero or null (a lifted comparison with null is false), counts as available without
        /// touching configuration. Only when both stock tests hold does it build a new
        /// ConfiguracaoService with a new ConsumerContext, on every read, and look up
        /// PermiteEstoqueNegativoProdutos. The result is true only when that setting's Model is
        /// false. Example: EstoqueControlado true, QtdEstoque 0 and the setting false gives true.
        /// </summary>
        [Display(Name = "Indisponivel", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public bool Indisponivel => EstoqueControlado && QtdEstoque <= 0
            && new global::Consumer.Services.Config.ConfiguracaoService(null, new ConsumerContext(null)).RetornarConfiguracao<bool>(ParametrosEnum.PermiteEstoqueNegativoProdutos).Model == false;

        [Display(Name = "PorKgOuLt", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public bool PorKgOuLt { get; set; }

        [Display(Name = "IsCombo", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public bool IsCombo { get; set; }

        [Display(Name = "HasWizard", ResourceType = typeof(ProdutoPartialViewModelRes))]
        public bool HasWizard { get; set; }
    }
}
