using System;
using System.Threading.Tasks;

namespace MeldaNia.ApiServices.Api
{
    public class MeldaniaApiOptions
    {
        /// <summary>
        /// Supplies the bearer token of each request; when null the requests go without one.
        /// </summary>
        public Func<Task<string>> GetAccessTokenCallback { get; set; }
    }
}
