using CALVONO.Common.Fiscal;
using System.Collections.Generic;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Starts empty and is never null, so callers can add pairs straight away.
    /// </summary>
    public class ModoParametroNFe
    {
        ///<summary>
        ///Parametros para filtros que serão passados separados por AND. O Key será o nome do campo e o Value será o valor do campo.
        ///</summary>
        public List<KeyValuePair<string, string>> Parametros { get; set; } = new List<KeyValuePair<string, string>>();
    }
}
