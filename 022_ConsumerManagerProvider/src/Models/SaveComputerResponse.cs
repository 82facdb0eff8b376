/*
 * Reply to saving a computer: the stored record with its Id and CustomerHash, the same machine
 * fields SaveComputerRequest sends, an InitialActivationOffline flag, the related Customer, and
 * Success with Message.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class SaveComputerResponse : Response
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string CustomerHash { get; set; }
        public string PhysicalIdentification { get; set; }
        public string OperatingSystem { get; set; }
        public string Architecture { get; set; }
        public decimal SizeBd { get; set; }
        public string ConsumerVersion { get; set; }
        public bool InitialActivationOffline { get; set; }
        public string Notes { get; set; }
        public Customer Customer { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
