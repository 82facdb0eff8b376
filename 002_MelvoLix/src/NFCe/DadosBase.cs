/*
 * Request payloads. The base supplies Grupo and Cnpj, and each subclass adds the text
 * FormatadorNFCe sends under the Arquivo form key.
 */
namespace MelvoLix.NFCe
{
    public abstract class DadosBase
    {
        public string Grupo { get; set; }

        public string Cnpj { get; set; }
    }

    public class DadosEnvioNFCe : DadosBase
    {
        #region Propriedades

        public string ConteudoTx2 { get; set; }

        #endregion
    }

    public class DadosImportacaoXMLNFCe : DadosBase
    {
        #region Propriedades

        public string Arquivo { get; set; }
        #endregion
    }
}
