/*
 * Holds the parameter objects for the coupon operations. Most classes derive from the empty
 * abstract ParametroNFCe only to share a type. The send and resend parameters extend
 * EnvioParamBase instead and add the ambient setting, and two classes have no base class.
 */
using System.Collections.Generic;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Financeiro;
using CALVONO.Common;
using MelvoLix;
using CommonEnvioParam = Consumer.Services.Fiscal.EnvioParamBase;

namespace Consumer.Services.Fiscal.NFCe
{
    /// <summary>
    /// It has no members and only gives the operation parameters a common base type.
    /// </summary>
    public abstract class ParametroNFCe
    {
    }

    public class EnvioParametroNFCe : CommonEnvioParam
    {
        public TiposAmbienteTecnoSpeed AmbienteTecnoSpeed { get; set; }
    }

    public class ReenvioParametroNFCe : CommonEnvioParam
    {
        public ReenvioParametroNFCe()
        {
            // Every instance starts with the inherited Reenvio flag already set to true.
            Reenvio = true;
        }

        public TiposAmbienteTecnoSpeed AmbienteTecnoSpeed { get; set; }
        public int? CodigoUsuario { get; set; }
    }

    public class ConsultaParametroNFCe : ParametroNFCe
    {
        /// <summary>
        /// Both lists start empty, so callers can add fields and filter pairs without a null check.
        /// </summary>
        public List<string> Campos { get; set; } = new List<string>();
        public List<KeyValuePair<string, string>> Filtros { get; set; } = new List<KeyValuePair<string, string>>();
    }

    public class ImpressaoParametroNFCe : ParametroNFCe
    {
        public long CodigoNFCe { get; set; }
    }

    public class ResolucaoParametroNFCe : ParametroNFCe
    {
        public long CodigoNFCe { get; set; }
    }

    public class CancelamentoParametroNFCe : ParametroNFCe
    {
        public long CodigoNFCe { get; set; }
        public string Justificativa { get; set; }
    }

    public class ModoParametroNFCe : ParametroNFCe
    {
        /// <summary>
        /// A list of pairs, unlike a dictionary, keeps insertion order and allows the same key more
        /// than once.
        /// </summary>
        public List<KeyValuePair<string, string>> Parametros { get; set; } = new List<KeyValuePair<string, string>>();
    }

    public class ImportacaoParametroNFCe : ParametroNFCe
    {
        public int CodigoPedido { get; set; }
        public int Serie { get; set; }
        public int Numero { get; set; }
        public int? CodigoUsuario { get; set; }
    }

    public class ImportacaoXmlParametroNFCe
    {
        public string ConteudoArquivo { get; set; }
        public int? CodigoUsuario { get; set; }
    }

    public class AtualizacaoParametroNFCe : ParametroNFCe
    {
        public long CodigoNFCe { get; set; }
        public int? CodigoUsuario { get; set; }
    }

    public class SolicitacaoPagamentoViewModel
    {
        public int? Codigo { get; set; }
        public int CodigoPedido { get; set; }
        public decimal Valor { get; set; }
        public MeiosPagamento MeioPagamento { get; set; }
        public int CodigoPos { get; set; }
        /// <summary>
        /// These three flags have internal setters, so code outside this assembly can read them but
        /// not set them.
        /// </summary>
        public bool PossuiIDPagamento { get; internal set; }
        public bool PossuiIDPagamentoLocal { get; internal set; }
        public bool PossuiPagamento { get; internal set; }
    }
}
