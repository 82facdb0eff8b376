/*
 * Holds the fiscal document settings: which document types are on, how and when they are issued,
 * model, tax regime, state, environment and start date. Ativo is not stored; it is worked out from
 * the two document flags on each read.
 */
using CALVONO.Common.Fiscal;
using System;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class FiscalConfig
    {
        public bool NFCeAtivo { get; set; }
        public bool NFeAtivo { get; set; }
        /// <summary>
        /// Read-only, true when either flag is on; with NFCeAtivo false and NFeAtivo true it
        /// returns true, and only with both false is it false.
        /// </summary>
        public bool Ativo { get { return NFCeAtivo || NFeAtivo; } }
        public bool EmiteNFViaComponente { get; set; }
        public bool EmiteNFAutomatico { get; set; }
        public ModelosDocumentoFiscal ModeloDocumentoFiscal { get; set; } 
        public RegimesTributarios Regime { get; set; }
        public string UF { get; set; }
        public bool GravarDocumento { get; set; }
        public string FormaCalcIcmsDeson { get; set; }
        /// <summary>
        /// Null when no start date is set.
        /// </summary>
        public DateTime? DataInicialUso { get; set; }
        public TiposAmbiente Ambiente { get; set; }
    }
}
