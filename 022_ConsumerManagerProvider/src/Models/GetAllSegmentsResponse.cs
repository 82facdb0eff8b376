/*
 * Reply holding the segment list plus a TotalItems count that is reported separately from the
 * list.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace Consumer.Manager.Provider.Models
{
    public class GetAllSegmentsResponse : Response
    {
        public IEnumerable<Segment> Segments { get; set; }
        public int TotalItems { get; set; }
    }
}
