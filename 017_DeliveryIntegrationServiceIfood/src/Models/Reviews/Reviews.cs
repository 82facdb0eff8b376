/*
 * Holds one page of reviews with page number, size, total count and page count.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Reviews
{
    public class Reviews
    {
        public int page { get; set; }
        public int size { get; set; }
        public List<Review> reviews { get; set; }
        public int total { get; set; }
        public int pageCount { get; set; }
    }
}
