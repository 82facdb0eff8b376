/*
 * List of states, each with Id, UF, Description and IBGEId, all kept as strings; States is null
 * until set.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class GetStatesTecnoSpeedResponse : Response
    {
        public List<StateTecnoSpeed> States { get; set; }
    }

    public class StateTecnoSpeed
    {
        public string Id { get; set; }
        public string UF { get; set; }
        public string Description { get; set; }
        public string IBGEId { get; set; }
    }
}
