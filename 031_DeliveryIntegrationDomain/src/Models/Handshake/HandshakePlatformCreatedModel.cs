/*
 * Result of creating a handshake answer. Because it inherits ErrorHandshakePlatformModel, it also
 * carries code and message, so one type can be read whether the call succeeded or failed.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakePlatformCreatedModel : ErrorHandshakePlatformModel
    {

        [Display(Name = "Id", Description = "Tipo de artefato utilizado na contraproposta.")]

        public string Id { get; set; }

        [Display(Name = "Status", Description = "Status.")]
        public string Status { get; set; }


        [Display(Name = "Motivo", Description = "Motivo da disputa")]
        public string Reason { get; set; }


        [Display(Name = "DisputeId", Description = "Número da disputa.")]
        public string DisputeId { get; set; }

        /// <summary>
        /// CreatedAt is kept as text, unlike the DateTime used in HandshakeDisputeModel.
        /// </summary>
        [Display(Name = "Criado em", Description = "Data de criação.")]
        public string CreatedAt { get; set; }

    }
}
