using System.Collections.Generic;

namespace CALVONO.Common.Mapas
{
    public class AddressComponent
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public List<string> types { get; set; }
    }

    public class Bounds
    {
        public Location northeast { get; set; }
        public Location southwest { get; set; }
    }

    public class GoogleGeoCodeResponse
    {
        /// <summary>
        /// An empty list is possible, so check status and count before reading the first result.
        /// </summary>
        public List<Result> results { get; set; }
        public string status { get; set; }
    }
}
