/*
 * Segment id and name returned by a lookup, plus the Response base members.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetSegmentByIdResponse : Response
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
