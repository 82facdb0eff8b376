/*
 * Adds a sequence of items to RequestResult. The items constructor leaves StatusCode 0 and
 * ReasonPhrase null, while the status constructor leaves Items null.
 */
using System.Collections.Generic;

namespace Consumer.CommonObjects.RequestResults
{
    public class ListRequestResult<T> : RequestResult
    {
        public IEnumerable<T> Items { get; set; }

        public ListRequestResult() : base()
        {
           
        }

        public ListRequestResult(int statusCode, string reasonPhrase) : base(statusCode, reasonPhrase)
        {
        }

        public ListRequestResult(IEnumerable<T> items) : this()
        {
            this.Items = items;
        }
    }
}
