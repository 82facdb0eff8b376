using CALVONO.Common.Fiscal;
using System.Collections.Generic;

namespace Consumer.Services.Fiscal
{
    public class ConsultaParametroNFe
    {
        /// <summary>
        /// Campos que serão retornados separados por AND.
        /// </summary>
        public List<string> Campos { get; set; } = new List<string>();

        ///<summary>
        ///Parametros para filtros que serão passados separados por AND. O Key será o nome do campo e o Value será o valor do campo.
        ///</summary>
        public List<KeyValuePair<string, string>> Filtros { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Filtros already has an initializer, so this constructor only swaps in another empty
        /// list; neither collection is ever null.
        /// </summary>
        public ConsultaParametroNFe()
        {
            Filtros = new List<KeyValuePair<string, string>>();
        }
    }
}
