/*
 * Describes a machine asking for a free full subscription: its name, physical identification,
 * operating system, architecture, consumer version and notes, and whether the first activation
 * happens offline. The constructor fixes a bearer-authenticated JSON POST and then copies every
 * argument onto its property.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GenerateFreeFullSubscriptionRequest : Request
    {
        public string Name { get; set; }
        public string PhysicalIdentification { get; set; }
        public string OperatingSystem { get; set; }
        public string Architecture { get; set; }
        /// <summary>
        /// SizeBd is a decimal, so fractional sizes keep their exact value rather than being
        /// rounded as binary floating point.
        /// </summary>
        public decimal SizeBd { get; set; }
        public string ConsumerVersion { get; set; }
        public bool InitialActivationOffline { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// Each argument maps one-to-one onto the property of the same name. None is checked, so
        /// null strings or a negative SizeBd are stored as given.
        /// </summary>
        public GenerateFreeFullSubscriptionRequest(
            string accessToken, 
            string name, 
            string physicalIdentification, 
            string operatingSystem, 
            string architecture, 
            decimal sizeBd, 
            string consumerVersion, 
            bool initialActivationOffline, 
            string notes)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;

            AddBearerAuthentication(accessToken);

            Name = name;
            PhysicalIdentification = physicalIdentification;
            OperatingSystem = operatingSystem;
            Architecture = architecture;
            SizeBd = sizeBd;
            ConsumerVersion = consumerVersion;
            InitialActivationOffline = initialActivationOffline;
            Notes = notes;
        }
    }
}
