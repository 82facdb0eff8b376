using Consumer.CommonObjects.Responses;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;

namespace Consumer.Services.TerceirosOnline
{
    /// <summary>
    /// Zona da consulta de data e hora online, no formato IANA (ex: America/Sao_Paulo).
    /// </summary>
    public class TimeZoneParam
    {
        public string Zone { get; set; }
    }

    /// <summary>
    /// Cliente do serviço de hora online (worldtimeapi.org). Com o setting TimeZoneApiUrl
    /// (ex: http://127.0.0.1:8080/api/) a consulta vai a esse host, com o mesmo caminho.
    /// </summary>
    public class TimeZoneHelper
    {
        public static string UrlBase = ConfigurationManager.AppSettings["TimeZoneApiUrl"] ?? "http://worldtimeapi.org/api/";

        private class HorarioZona
        {
            public DateTimeOffset Datetime { get; set; }
        }

        public TimeZoneParam CriarParametro()
        {
            return new TimeZoneParam();
        }

        /// <summary>
        /// Data e hora atuais na zona pedida (o relógio da zona, sem o deslocamento).
        /// </summary>
        public async Task<SingleResponse<DateTime?>> ConsultarDataHoraAsync(TimeZoneParam param)
        {
            try
            {
                using (var http = new HttpClient())
                {
                    string json = await http.GetStringAsync(UrlBase + "timezone/" + param.Zone);
                    var horario = JsonConvert.DeserializeObject<HorarioZona>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.DateTimeOffset });
                    return new SingleResponse<DateTime?>(horario.Datetime.DateTime);
                }
            }
            catch (Exception ex)
            {
                return new SingleResponse<DateTime?>(ex);
            }
        }
    }
}
