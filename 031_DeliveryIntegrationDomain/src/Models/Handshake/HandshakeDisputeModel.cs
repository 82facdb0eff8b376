/*
 * A dispute raised on an order: what it asks for, what happens if no one answers, its deadline,
 * the alternatives it offers and its metadata. HandshakeEventModel carries it together with the
 * settlements that close it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakeDisputeModel
    {
        [Display(Name = "Id da disputa", Description = "Id da Dispute" )]
        public string DisputeId { get; set; }

        [Display(Name = "Ação", Description = "Ação que a Dispute representa, qual o objetivo da negociação.")]
        public string Action { get; set; }

        /// <summary>
        /// TimeoutAction applies once ExpiresAt passes without an answer. This model does not act
        /// on it, so the handling code must compare the two.
        /// </summary>
        [Display(Name = "Ação após timeout", Description = "Ação automática a ser executada caso o Handshake não seja respondido dentro do prazo determinado pelo expiresAt.")]
        public string TimeoutAction { get; set; }

        [Display(Name = "Tipo da negociação", Description = "Tipo da negociação que foi iniciada.")]
        public string HandshakeType { get; set; }

        [Display(Name = "Agrupamento do handshake", Description = "Agrupamento do handshake.")]
        public string HandshakeGroup { get; set; }

        [Display(Name = "Mensagem", Description = "Mensagem associada à razão da Dispute (negociação). Para os fluxos de cancelamento, representa a justificativa de cancelamento informada pelo consumidor.")]
        public string Message { get; set; }

        [Display(Name = "Expira em", Description = "Tempo máximo para que a negociação seja respondida antes que a ação automatica seja disparada automatica mente.")]
        public DateTime ExpiresAt { get; set; }

        [Display(Name = "Alternativas", Description = "Respostas alternativas que estão disponíveis, além do aceite/rejeite da Dispute. Contêm as informações que podem ser enviadas no fluxo de proposta de reembolso, por exemplo.")]
        public List<DisputeAlternativeModel> AlternativesModel { get; set; }

        [Display(Name = "Metadata", Description = "Informações adicionais" )]
        public MetadataModel MetadataModel { get; set; }

        [Display(Name = "Criado em", Description = "Data e Hora de criação da Dispute.")]
        public DateTime? CreatedAt { get; set; }
    }
}
