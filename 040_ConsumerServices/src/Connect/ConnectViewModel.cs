/*
 * Carries a database identifier string and an optional last-synchronization timestamp, both set
 * freely with no validation.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Context;
using System;

namespace Consumer.Services.Connect
{
    public class ConnectViewModel
    {
        public string DbGuid { get; set; }

        public DateTime? UltimaSincronizacao { get; set; }
    }
}
