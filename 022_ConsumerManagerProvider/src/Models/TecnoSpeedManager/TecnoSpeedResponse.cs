/*
 * Generic reply with a handle, a timestamp, a Success flag and a Message; DateTime is not
 * nullable, so it reads DateTime.MinValue until set.
 */
using Consumer.Providers.Application.Models;
using System;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class TecnoSpeedResponse
        : Response
    {
        public string Handle { get; set; }
        public DateTime DateTime { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
