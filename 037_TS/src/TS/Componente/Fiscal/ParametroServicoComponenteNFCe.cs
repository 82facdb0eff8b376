using NFCeDataSetX;
using NFCeX;

namespace TS.Componente.Fiscal
{
    /// <summary>
    /// Para evitar a passagem de muitos parâmetros nos métodos que consultam o componente
    /// </summary>
    public class ParametroServicoComponenteNFCe
    {
        /// <summary>
        /// Holds the shared component instances so that methods receive one object.
        /// </summary>
        public spdNFCeX NFCe { get; set; }
        public spdNFCeDataSetX NFCeDataSet { get; set; }
        public string CnpjConsumer { get; set; }
    }
}
