using System;

namespace MeldaNia.Provider.Models.Sales
{
    /// <summary>
    /// Bank slip data of an online payment.
    /// </summary>
    public class PaymentBankSlip
    {
        public string Url { get; set; }

        public string BarCode { get; set; }

        public string DigitableLine { get; set; }

        public DateTime? DueDate { get; set; }
    }
}
