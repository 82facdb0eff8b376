/*
 * Plain settings holder with custom header name-value pairs, a consumer code and an access-token
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CALVONO.Gestor.ApiServices.Api
{
    public class ManagerApiOptions
    {
        public Dictionary<string, string> CustomHeader { get; set; }
        public int CodigoConsumerId { get; set; }

        /// <summary>
        /// Each call returns a task that yields the token string asynchronously.
        /// </summary>
        public Func<Task<string>> GetAccessTokenCallback { get; set; }
    }
}
