using CALVONO.Common.Fiscal;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    ///  Informações para Reenvio da Nota Fiscal
    /// </summary>
    public class InfoReenvioNF
    {
        /// <summary>
        /// Código da Nota Fiscal
        /// </summary>
        public long CodigoNotaFiscal { get; set; }

        /// <summary>
        /// Número da Nota Fiscal
        /// </summary>
        public int NumNF { get; set; }

        /// <summary>
        /// Número de Série da Nota Fiscal
        /// </summary>
        public int NumSerie { get; set; }
    }
}
