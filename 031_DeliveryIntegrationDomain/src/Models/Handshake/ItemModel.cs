/*
 * Order item named in a dispute, identified three ways: catalog Id, UniqueId within the order, and
 * ExternalCode on the integrator side.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class ItemModel
    {
        [Display(Name = "Id", Description = "Id do catálogo.")]
        public string Id { get; set; }

        [Display(Name = "Id único da order", Description = "Id único do item na order.")]
        public string UniqueId { get; set; }

        [Display(Name = "Id do item na integradora", Description = "Id do item na integradora.")]
        public string ExternalCode { get; set; }

        /// <summary>
        /// Quantity and Index are ints and read as zero when absent.
        /// </summary>
        [Display(Name = "Quantidade", Description = "Quantidade de itens.")]
        public int Quantity { get; set; }

        [Display(Name = "Indice", Description = "Index na bag.")]
        public int Index { get; set; }

        /// <summary>
        /// This is a per-unit price, so a line value is Quantity times the parsed
        /// AmountModel.Value.
        /// </summary>
        [Display(Name = "Valor", Description = "Valor unitário do item.")]
        public AmountModel AmountModel { get; set; }

        [Display(Name = "Motivo", Description = "Justificativa do consumidor para cancelar o item em questão. Por exemplo: Produto chegou diferente do solicitado.")]
        public string Reason { get; set; }
        /// <summary>
        /// Name carries no Display metadata, unlike the other properties here.
        /// </summary>
        public string Name { get; set; }
    }
}
