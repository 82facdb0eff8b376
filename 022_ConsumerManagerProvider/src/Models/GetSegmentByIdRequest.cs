/*
 * JSON GET without a bearer token for one segment, selected by the integer Id passed to the
 * constructor.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetSegmentByIdRequest : Request
    {
        public int Id { get; set; }
        
        public GetSegmentByIdRequest(int id) 
        { 
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;

            Id = id;
        }
    }
}
