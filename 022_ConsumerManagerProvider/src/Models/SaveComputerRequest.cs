/*
 * JSON POST request describing one computer by name, physical identification, operating system,
 * architecture, SizeBd, consumer version and notes.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class SaveComputerRequest
        : Request
    {
        public string Name { get; set; }
        public string PhysicalIdentification { get; set; }
        public string OperatingSystem { get; set; }
        public string Architecture { get; set; }
        public decimal SizeBd { get; set; }
        public string ConsumerVersion { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// Chains to the parameterless constructor first, so Method and ContentType are set before
        /// the fields; no access token is taken here, so no bearer authentication is added.
        /// </summary>
        public SaveComputerRequest(string name, string physicalIdentification, string operatingSystem, string architecture, decimal sizeBd, string consumerVersion, string notes) : this()
        {
            Name = name;
            PhysicalIdentification = physicalIdentification;
            OperatingSystem = operatingSystem;
            Architecture = architecture;
            SizeBd = sizeBd;
            ConsumerVersion = consumerVersion;
            Notes = notes;
        }

        /// <summary>
        /// Leaves the data properties at their defaults (null strings, SizeBd 0) for callers that
        /// set them afterward.
        /// </summary>
        public SaveComputerRequest()
        {
            Method = RequestMethod.Post;
            ContentType = ContentType.Json;
        }
    }
}
