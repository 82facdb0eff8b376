using NFeDataSetX;
using NFeX;

namespace TS.Componente.Fiscal
{
    /// <summary>
    /// Para evitar a passagem de muitos parâmetros nos métodos que consultam o componente
    /// </summary>
    public class ParametroServicoComponenteNFe
    {
        /// <summary>
        /// Holds the shared NFe instances so that methods receive one object.
        /// </summary>
        public spdNFeX NFe { get; set; }
        public spdNFeDataSetX NFeDataSet { get; set; }
        public string CnpjConsumer { get; set; }
    }
}
