// Stand-in for the online time service (worldtimeapi.org) that 040 TimeZoneHelper calls at the TimeZoneApiUrl
// setting: timezone/{Area/Local} answers the current time of that IANA zone from this machine's clock; an unknown
// zone gets 404 "unknown location".
using System;
using System.Net;
using Newtonsoft.Json.Linq;

namespace ServicosExternos
{
    public class ServicoFusoHorario : ServicoLocal
    {
        public ServicoFusoHorario(int porta) : base(porta)
        {
        }

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            var caminho = pedido.Url.AbsolutePath;
            var inicio = caminho.IndexOf("/timezone/", StringComparison.Ordinal);
            if (inicio < 0 || pedido.HttpMethod != "GET")
                return null;

            var zona = caminho.Substring(inicio + "/timezone/".Length).TrimEnd('/');
            TimeZoneInfo fuso;
            try
            {
                fuso = TimeZoneInfo.FindSystemTimeZoneById(zona);
            }
            catch (Exception)
            {
                return new Resposta(404, new JObject { ["error"] = "unknown location" }.ToString());
            }

            var agora = DateTimeOffset.UtcNow;
            var local = TimeZoneInfo.ConvertTime(agora, fuso);
            var deslocamento = (local.Offset < TimeSpan.Zero ? "-" : "+") + local.Offset.ToString(@"hh\:mm");
            // The JSON here has only these six fields, while worldtimeapi.org also returns fields
            // such as abbreviation, day_of_week, raw_offset and dst_offset.
            return new Resposta(200, new JObject
            {
                ["timezone"] = zona,
                ["datetime"] = local.ToString("yyyy-MM-dd'T'HH:mm:ss.ffffff") + deslocamento,
                ["utc_datetime"] = agora.ToString("yyyy-MM-dd'T'HH:mm:ss.ffffff") + "+00:00",
                ["utc_offset"] = deslocamento,
                ["unixtime"] = agora.ToUnixTimeSeconds(),
                ["dst"] = fuso.IsDaylightSavingTime(local)
            }.ToString());
        }
    }
}
