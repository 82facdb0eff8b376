using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog
{
    /// <summary>
    /// Response for pausing a product.
    /// </summary>
    public class PauseResponse : Response
    {
        /// <summary>
        /// No payload beyond the base response.
        /// </summary>
        public PauseResponse()
        {
        }
    }
}
