using System;

namespace DeliveryIntegration.Domain.Models.Financial
{
    /// <summary>
    /// Payment status of a sale for reconciliation. Every field is a string, with dates and amounts
    /// left unparsed.
    /// </summary>
    public class PaymentModel
    {
        /// <summary>
        /// Ex: PAID, RECEIVED
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Ex: ONLINE, OFFLINE
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Ex: CREDIT, CASH
        /// </summary>
        public string Method { get; set; }
        /// <summary>
        /// Bandeira do cartao ex: HIPERCARD, MASTERCARD
        /// </summary>
        public string Brand { get; set; }
        /// <summary>
        /// Ex: IFOOD, MERCHANT
        /// </summary>
        public string Liability { get; set; }
        /// <summary>
        /// Apenas para Offline. (nullable)
        /// </summary>
        public string CardNumber { get; set; }

        /// <summary>
        /// Nome da adquirente. Sera configurado no onboarding com o Merchant. (nullable)
        /// </summary>
        public string Acquirer { get; set; }

        /// <summary>
        /// Numero sequencial utilizado pela adquirente para identificar a liquidação de um pagamento. (nullable)
        /// </summary>
        public string Nsu { get; set; }

        /// <summary>
        /// Código de autorização do cartão. (nullable)
        /// </summary>
        public string AuthCode { get; set; }

        /// <summary>
        /// Caso ocorra alguma interação que gere estorno que for maior que o total, é utilizado para indicar qual o tipo de estorno do pagamento
        /// TOTAL_REFUND, PARTIAL_REFUND (nullable)
        /// </summary>
        public string RefundType { get; set; }

        /// <summary>
        /// Valor que foi estornado. (nullable)
        /// </summary>
        public string RefundValue { get; set; }

        /// <summary>
        /// Data que o estorno ocorreu. (nullable)
        /// </summary>
        public string RefundDate { get; set; }

        /// <summary>
        /// Data que o pagamento ocorreu. Formato AAAA-MM-DD
        /// Ex: 2021-01-01 (nullable)
        /// </summary>
        public string PaymentDate { get; set; }

        /// <summary>
        /// Data que o pagamento ocorreu. Formato AAAA-MM-DDThh:mm:ssZ, campo utilizado para conciliacao, para considerar uma venda finalizada, deve ser executado no D+1. 
        /// Ex: 2021-01-01T15:00:00Z (nullable)
        /// </summary>
        public string UpdatedAt { get; set; }
    }
}
