/*
 * Plain customer id and name, without the Response base.
 */
namespace Consumer.Manager.Provider.Models
{
    public class ValidatedCustomer
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
