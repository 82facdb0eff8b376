using CALVONO.Common.Services.AreaEntrega;
using CALVONO.Consumer.Data.Context;
using Consumer.Services.TaxaEntrega.Models;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.TaxaEntrega
{
    /// <summary>
    /// Área de entrega desenhada no mapa: a taxa e os vértices do polígono, na ordem.
    /// </summary>
    public class AreaMapeada
    {
        public int Codigo { get; set; }
        public decimal Valor { get; set; }
        public List<IGeolocation> Poligono { get; set; }
    }

    public static class TaxaEntregaHelper
    {
        private static List<AreaMapeada> areasMapeadas;

        /// <summary>
        /// Taxas ativas com polígono, lidas na primeira chamada e reaproveitadas até forcarAtualizacao.
        /// </summary>
        public static List<AreaMapeada> GetAreasMapeadas(ConsumerContext db, bool forcarAtualizacao)
        {
            if (areasMapeadas == null || forcarAtualizacao)
            {
                areasMapeadas = db.TAXAENTREGA
                    .Where(t => t.DATADELETE == null && t.DESCONTINUADO != "S" && t.TAXAENTREGAPOLIGONO.Any())
                    .OrderBy(t => t.CODIGO)
                    .ToList()
                    .Select(t => new AreaMapeada
                    {
                        Codigo = t.CODIGO,
                        Valor = t.VALOR,
                        Poligono = t.TAXAENTREGAPOLIGONO.OrderBy(p => p.ORDEM)
                            .Select(p => (IGeolocation)new Geolocation { Latitude = p.LAT, Longitude = p.LON }).ToList()
                    })
                    .ToList();
            }
            return areasMapeadas;
        }

        /// <summary>
        /// Ponto dentro do polígono pelo cruzamento de raios; sem ponto ou com menos de 3 vértices, fora.
        /// </summary>
        public static bool PontoNoPoligono(IGeolocation ponto, List<IGeolocation> poligono)
        {
            if (ponto == null || poligono == null || poligono.Count < 3)
                return false;

            bool dentro = false;
            for (int i = 0, j = poligono.Count - 1; i < poligono.Count; j = i++)
            {
                if ((poligono[i].Latitude > ponto.Latitude) != (poligono[j].Latitude > ponto.Latitude) &&
                    ponto.Longitude < (poligono[j].Longitude - poligono[i].Longitude) * (ponto.Latitude - poligono[i].Latitude) / (poligono[j].Latitude - poligono[i].Latitude) + poligono[i].Longitude)
                    dentro = !dentro;
            }
            return dentro;
        }
    }
}
