/*
 * Result of a delivery fee check: an outcome enum value, an optional fee code and a message.
 */
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels
{
    public class VerificacaoTaxaModel
    {
        public ResultadosVerificacaoTaxaEntrega Resultado { get; set; }
        public int? CodigoTaxaEntrega { get; set; }
        public string Mensagem { get; set; }
    }
}
