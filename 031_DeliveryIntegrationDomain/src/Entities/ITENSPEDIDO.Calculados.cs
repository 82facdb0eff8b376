using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    public partial class ITENSPEDIDO
    {
        /// <summary>
        /// Opção do wizard escolhida para o item, enquanto ele é montado.
        /// </summary>
        [NotMapped]
        public int? OpcaoWizardSelecionada { get; set; }

        [NotMapped]
        public string ImpressoOrNull => IMPRESSO;

        /// <summary>
        /// Nome do produto e, na linha de baixo, os detalhes do item quando houver.
        /// </summary>
        [NotMapped]
        public string NomeComDetalheQuebraLinha => string.IsNullOrWhiteSpace(DETALHES) ? NOMEPRODUTO : NOMEPRODUTO + System.Environment.NewLine + DETALHES;

        [NotMapped]
        public decimal ValorTotal => QUANTIDADE.GetValueOrDefault() * VALORUNITARIO.GetValueOrDefault();

        [NotMapped]
        public decimal ValorTotalComComplementos => ValorTotal + VALORCOMPLEMENTO.GetValueOrDefault();

        /// <summary>
        /// Com os filhos: VALORFILHO, que os serviços somam ao gravar; sem ele (o carrinho do cardápio, ainda
        /// não gravado) soma os filhos que leva.
        /// </summary>
        [NotMapped]
        public decimal ValorTotalIncluindoFilhos => ValorTotalComComplementos
            + (VALORFILHO ?? ITENSPEDIDOFILHOS.Sum(f => f.ValorTotalIncluindoFilhos));

        /// <summary>
        /// Serviço por unidade: o percentual do pedido (ou a TaxaServico informada) sobre o valor
        /// unitário; zero para produto isento.
        /// </summary>
        [NotMapped]
        public decimal? ValorUnitarioServico => PRODUTOS?.ISENTOTAXASERVICO == "S"
            ? 0
            : VALORUNITARIO * (PEDIDOS?.PERCENTUALTAXASERVICO ?? PEDIDOS?.TaxaServico ?? 0) / 100;
    }
}
