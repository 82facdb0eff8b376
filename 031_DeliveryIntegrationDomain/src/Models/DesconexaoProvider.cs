using System;

namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// Estado de desconexão de um Provider registrado na configuração do Consumer.
    /// </summary>
    public class DesconexaoProvider
    {
        /// <summary>Instante em que o provider foi desconectado.</summary>
        public DateTime DesconectadoEm { get; set; }

        /// <summary>
        /// Motivo da desconexão, exibido na mensagem de <see cref="IntegracaoDesconectadaException"/>.
        /// </summary>
        public string Motivo { get; set; }
    }
}
