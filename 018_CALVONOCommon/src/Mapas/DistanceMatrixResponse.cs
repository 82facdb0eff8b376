/*
 * Plain data classes for a distance-matrix JSON reply: a top-level status and two address lists,
 * then rows whose elements each carry their own status, duration and distance.
 */
using System.Collections.Generic;

namespace CALVONO.Common.Mapas
{
    public class DistanceMatrixResponse
    {
        public string status { get; set; }
        public List<string> origin_addresses { get; set; }
        public List<string> destination_addresses { get; set; }
        public List<Row> rows { get; set; }
    }

    public class Duration
    {
        public int value { get; set; }
        public string text { get; set; }
    }

    public class Distance
    {
        public int value { get; set; }
        public string text { get; set; }
    }

    public class Element
    {
        /// <summary>
        /// This status belongs to one element and is separate from the reply's top-level status.
        /// </summary>
        public string status { get; set; }
        public Duration duration { get; set; }
        public Distance distance { get; set; }
    }

    public class Row
    {
        public List<Element> elements { get; set; }
    }
}
