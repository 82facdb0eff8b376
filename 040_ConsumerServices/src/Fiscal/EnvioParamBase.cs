using Consumer.Services.Fiscal.Info;
using CALVONO.Common.Fiscal;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Parâmetros de Envio base para Nota de Venda
    /// </summary>
    public abstract class EnvioParamBase : IEnvioParam
    {
        /// <summary>
        /// Tipo de Emissão do Envio
        /// </summary>
        public TiposEmissaoNF TipoEmissao { get; set; } = TiposEmissaoNF.Normal;

        /// <summary>
        /// Indica se é um Reenvio
        /// </summary>
        public bool Reenvio { get; set; }

        /// <summary>
        /// Modelo Fiscal da Nota
        /// </summary>
        public ModelosDocumentoFiscal ModeloFiscal { get; set; }

        /// <summary>
        /// Informações de Reenvio da Nota
        /// </summary>
        public InfoReenvioNF InfoReenvio { get; set; }

        /// <summary>
        /// Código da Estação onde está enviando
        /// </summary>
        public short CodigoEstacao { get; set; }
    }
}
