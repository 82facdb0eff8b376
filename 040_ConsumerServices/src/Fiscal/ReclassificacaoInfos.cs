using Newtonsoft.Json;
using System;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Informações da nota de reclassificação
    /// </summary>
    public class ReclassificacaoNF
    {
        /// <summary>
        /// Código da Nota Fiscal de Reclassificação (NFINFO)
        /// </summary>
        [JsonProperty("CodigoNFInfo")]
        public long? CodNFInfo { get; set; }

        /// <summary>
        /// Informa se contém nota emitida ou não
        /// </summary>
        [JsonProperty("PossuiNotaEmitida")]
        public bool PossuiNotaEmitida { get; set; }

        /// <summary>
        /// Código da Nota Fiscal Eletrônica
        /// </summary>
        [JsonProperty("CodigoNFe")]
        public long? CodNFe { get; set; }

        /// <summary>
        /// Número da Nota Fiscal Eletrônica
        /// </summary>
        public int? NumNF { get; set; }

        /// <summary>
        /// Chave da Nota Fiscal Eletrônica
        /// </summary>
        public string ChaveNF { get; set; }
    }

    /// <summary>
    /// Informações da reclassificação
    /// </summary>
    public class ReclassificacaoInfo
    {
        /// <summary>
        /// Código da Reclassificação
        /// </summary>
        [JsonProperty("CodigoReclassificacao")]
        public int? Codigo { get; set; }

        /// <summary>
        /// Data de Início da Reclassificacao
        /// </summary>
        [JsonProperty("InicioEm")]
        public DateTime InicioEm { get; set; }

        /// <summary>
        /// Data do Término da Reclassificacao
        /// </summary>
        [JsonProperty("TerminoEm")]
        public DateTime TerminoEm { get; set; }

        /// <summary>
        /// Informações nota de saída de reclassificação
        /// </summary>
        [JsonProperty("NotaSaida")]
        public ReclassificacaoNF Saida { get; set; }

        /// <summary>
        /// Informações nota de entrada de reclassificação
        /// </summary>
        [JsonProperty("NotaEntrada")]
        public ReclassificacaoNF Entrada { get; set; }
    }
}
