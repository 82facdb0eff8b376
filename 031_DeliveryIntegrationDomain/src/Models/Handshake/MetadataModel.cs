/*
 * Extra data attached to a dispute or to a chosen alternative: amount cap and offered amount,
 * evidence, affected items and garnishes, allowed extra times and reasons, and accepted
 * cancellation reasons.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class MetadataModel
    {
        /// <summary>
        /// Nothing here keeps AmountModel at or below MaxAmountModel, so any such limit has to be
        /// checked where a reply is built.
        /// </summary>
        [Display(Name = "Valor mãximo", Description = "Valor monetário máximo possível para ser enviado na resposta de uma determinada Dispute. Por exemplo durante a execução do fluxo de Proposta de Reembolso, quando o parceiro tem a opção de enviar um valor monetário de até 80% do valor do pedido para evitar o cancelamento.")]
        public AmountModel MaxAmountModel { get; set; }
        [Display(Name = "Valor mãximo", Description = "Valor monetário enviado na contraproposta. Por exemplo durante a execução do fluxo de Proposta de Reembolso, quando o parceiro envia um valor monetário de até 80%do valor do pedido para evitar o cancelamento.")]
        public AmountModel AmountModel { get; set; }
        [Display(Name = "Id da disputa", Description = "Id da Dispute")]
        public List<MediaModel> EvidencesModel { get; set; }
        [Display(Name = "Id da disputa", Description = "Id da Dispute")]
        public List<ItemModel> ItemsModel { get; set; }
        [Display(Name = "Id da disputa", Description = "Id da Dispute")]
        public List<GarnishItemModel> GarnishItemsModel { get; set; }
        [Display(Name = "Tempo adicional", Description = "Permite tempo adicional em minutos")]
        public List<int> AllowedsAdditionalTimeInMinutes { get; set; }
        [Display(Name = "Motivo tempo adicional", Description = "Permite motivos de tempo adicionais")]
        public List<string> AllowedsAdditionalTimeReasons { get; set; }
        [Display(Name = "Motivo do cancelamento", Description = "Aceitar motivos de cancelamento")]
        public List<string> AcceptCancellationReasons { get; set; }
    }
}
