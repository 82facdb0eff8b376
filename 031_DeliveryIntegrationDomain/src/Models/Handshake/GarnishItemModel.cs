/*
 * Garnish line inside a dispute's metadata, tied to its parent item through ParentUniqueId rather
 * than by nesting.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class GarnishItemModel
    {
        [Display(Name = "Id", Description = "Id do catálogo.")]
        public string Id { get; set; }

        [Display(Name = "Unique id do item pai", Description = "Unique id do item pai.")]
        public string ParentUniqueId { get; set; }

        [Display(Name = "Id do item na integradora", Description = "Id do item na integradora.")]
        public string ExternalCode { get; set; }

        /// <summary>
        /// Quantity and Index are ints, so a missing value reads as zero, not null.
        /// </summary>
        [Display(Name = "Quantidade", Description = "Quantidade de itens.")]
        public int Quantity { get; set; }

        [Display(Name = "Indice", Description = "Index na bag.")]
        public int Index { get; set; }

        /// <summary>
        /// This is a per-unit price, so a line value is Quantity times the parsed
        /// AmountModel.Value; for example, 2 units at "450" give 900.
        /// </summary>
        [Display(Name = "Valor", Description = "Valor unitário do item.")]
        public AmountModel AmountModel { get; set; }

        [Display(Name = "Motivo", Description = "Justificativa do consumidor para cancelar o item em questão. Por exemplo: Produto chegou diferente do solicitado.")]
        public string Reason { get; set; }
    }
}
