/*
 * Counterproposal sent to the platform: its type plus the metadata that carries the amount and the
 * added time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakePlatformAlternativeModel
    {
        [Display(Name = "Tipo", Description = "Tipo de artefato utilizado na contraproposta.")]

        public string Type { get; set; }

        public HandshakePlatformAlternativeMetadataModel Metadata { get; set; }
    }
}
