/*
 * Up-sell offer reply: id, title, text and link, plus the Response base members.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetUpSellOfferResponse : Response
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }
}
