/*
 * Fuller fiscal settings returned by ObterConfigNF, adding environments, tax regime, city and
 * state codes and the card acquirer code; when no CONFIGNFCE row exists, only Ativo is set, to
 * false.
 */
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Config
{
    public class ConfigNFViewModel : IConfigNF
    {
        public bool Ativo { get; set; }
        public TiposAmbiente Ambiente { get; set; }
        public bool NFeAtivo { get; set; }
        public TiposAmbiente AmbienteNFe { get; set; }
        public RegimesTributarios RegimeTributario { get; set; }
        public ModelosDocumentoFiscal? ModeloDocumentoFiscal { get; set; }
        public string Municipio { get; set; }
        /// <summary>
        /// Filled through Helper.ToInt32 from CONFIG.CODIGOMUNICIPIO; CodUF likewise from CODIGOUF.
        /// </summary>
        public int CodMunicipio { get; set; }
        public string UF { get; set; }
        public int CodUF { get; set; }
        public short? CodCredenciadoraCartao { get; set; }
        public string MensagemCupom { get; set; }
        public string FormaCalcIcmsDeson { get; set; }
        public string InformacaoComplementarNF { get; set; }
        public bool EmiteNFViaComponente { get; set; }
    }
}
