/*
 * Holds the shared input options for generating a fiscal note, with defaults that turn value
 * calculation on and seed from the current clock second.
 */
using System;

namespace Consumer.Services.Fiscal.Info
{
    public class DadosNotaParam : IDadosNotaParam
    {
        public bool Reenvio { get; set; }
        public Version VersaoSistema { get; set; }
        public short CodigoEstacao { get; set; }
        public string NomeEstacao { get; set; }
        public int? CodigoIbgeMunicipioDestinatario { get; set; }
        /// <summary>
        /// Set at construction to the clock's current second, so 0 to 59 unless overwritten.
        /// </summary>
        public int CodigoSemente { get; set; } = DateTime.Now.Second;
        public bool CalcularValores { get; set; } = true;
        public long? CodNFInfo { get; set; }
    }
}
