/*
 * Adds a single typed item to RequestResult. The item constructor leaves StatusCode 0 and
 * ReasonPhrase null, while the status constructor leaves Item at its default.
 */
namespace Consumer.CommonObjects.RequestResults
{
    public class SingleRequestResult<T> : RequestResult
    {
        public T Item { get; set; }

        public SingleRequestResult() : base()
        {
         
        }

        public SingleRequestResult(int statusCode, string reasonPhrase) : base(statusCode, reasonPhrase)
        {
        }

        public SingleRequestResult(T item) : this()
        {
            this.Item = item;
        }



    }
}
