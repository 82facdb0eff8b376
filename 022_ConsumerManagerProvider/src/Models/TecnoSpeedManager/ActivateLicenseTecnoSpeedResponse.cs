/*
 * Reply to a license activation: a Success flag, a Message and a list of log lines; Logs has no
 * initializer, so it is null until set.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class ActivateLicenseTecnoSpeedResponse
        : Response
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public IList<string> Logs { get; set; }
    }
}
