/*
 * Buyer, holder and billing-address data grouped under PagSeguroData, which PagSeguroSale creates
 * by default and sends with the sale, plus a small card-token type.
 */
using System;

namespace CALVONO.Common.PaymentHub.Providers.PagSeguro.Models
{
    public class PagSeguroBuyer
    {
        public string Email { get; set; }
        public string PhoneArea { get; set; }
        public string PhoneNumber { get; set; }
        public string Name { get; set; }
        public string Cpf { get; set; }
        public string Hash { get; set; }

    }

    public class PagSeguroCreditCard
    {
        public string Token { get; set; }
    }

    public class PagSeguroData
    {
        /// <summary>
        /// All three parts start null; PagSeguroSale creates only the container.
        /// </summary>
        public PagSeguroBuyer Buyer { get; set; }

        public PagSeguroHolder Holder { get; set; }

        public PagSeguroAddress BillingAddress { get; set; }
    }

    /// <summary>
    /// Endereço de cobrança (PagSeguroData.BillingAddress); nenhum campo é preenchido pelo código.
    /// </summary>
    public class PagSeguroAddress
    {
    }

    public class PagSeguroHolder
    {
        public string Name { get; set; }
        public string Cpf { get; set; }
        /// <summary>
        /// DateTime is not nullable, so an unset birth date serializes as DateTime.MinValue.
        /// </summary>
        public DateTime BirthDate { get; set; }
        public string PhoneArea { get; set; }
        public string PhoneNumber { get; set; }
    }
}
