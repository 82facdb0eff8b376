/*
 * List of cities, each with Id, UF, Description and IBGEId, all kept as strings; Cities is null
 * until set.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class GetCitiesTecnoSpeedResponse : Response
    {
        public List<CityTecnoSpeed> Cities { get; set; }
    }

    public class CityTecnoSpeed
    {
        public string Id { get; set; }
        public string UF { get; set; }
        public string Description { get; set; }
        public string IBGEId { get; set; }
    }
}
