/*
 * Plain holder of four selling values; it sets no defaults, so AvailableUnits stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class SellingOptionModel
    {
        public int Minimum { get; set; }
        public int Incremental { get; set; }
        public List<string> AvailableUnits { get; set; }
        public int AverageUnit { get; set; }
    }
}
