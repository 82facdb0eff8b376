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

        [NotMapped]
        public decimal ValorTotal => QUANTIDADE.GetValueOrDefault() * VALORUNITARIO.GetValueOrDefault();

        [NotMapped]
        public decimal ValorTotalComComplementos => ValorTotal + VALORCOMPLEMENTO.GetValueOrDefault();

        [NotMapped]
        public decimal ValorTotalIncluindoFilhos => ValorTotalComComplementos + VALORFILHO.GetValueOrDefault();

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
