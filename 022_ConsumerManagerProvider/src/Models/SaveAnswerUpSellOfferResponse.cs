/*
 * Reply to saving an up-sell answer, with only a success flag and a message.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class SaveAnswerUpSellOfferResponse: Response
	{
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
