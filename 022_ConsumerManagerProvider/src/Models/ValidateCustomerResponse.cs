/*
 * Validation reply: Success and Message, the Selected and Main customers, and a Children list of
 * further ValidatedCustomer entries that is null until set.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace Consumer.Manager.Provider.Models
{
    public class ValidateCustomerResponse
        : Response
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public ValidatedCustomer Selected { get; set; }
        public ValidatedCustomer Main { get; set; }
        public List<ValidatedCustomer> Children { get; set; }
    }
}
