/*
 * Detail of one payment: transaction, reference and authorization ids, installments and amount,
 * status, method, return code and message, and IP address. It also nests separate Card, BankSlip
 * and Pix blocks.
 */
using System;

namespace MeldaNia.Provider.Models.Sales
{
    public class OrderPaymentDetails
    {
        public string TransactionId { get; set; }

        public string Code { get; set; }

        public string ReferenceId { get; set; }

        public string CustomerId { get; set; }

        public string AuthorizationCode { get; set; }
        
        public string ProofOfSale { get; set; }

        public int? Installments { get; set; }
        
        /// <summary>
        /// Nullable here, while OrderPayment.TotalAmount is not, so this value may be absent.
        /// </summary>
        public decimal? TotalAmount { get; set; }
        
        public OrderPaymentStatus Status { get; set; }

        public PaymentMethod PaymentMethod { get; set; }
        
        public PaymentCard Card { get; set; }
        
        public PaymentBankSlip BankSlip { get; set; }
        
        public PaymentPix Pix { get; set; }
        
        public string ReturnCode { get; set; }
        
        public string ReturnMessage { get; set; }
        
        public string IpAddress { get; set; }
        
        /// <summary>
        /// A non-nullable CreatedAt and a nullable UpdatedAt, the same pair OrderPayment uses.
        /// </summary>
        public DateTime CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

    }
}
