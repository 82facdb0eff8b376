using Consumer.Abstractions.Operations;

namespace Consumer.Common
{
    /// <summary>
    /// Informação de detalhamento.
    /// </summary>
    public class InfoDetalhe : IInfoDetalhe
    {
        /// <summary>
        /// Mensagem.
        /// </summary>
        public string Mensagem { get; set; }

        /// <summary>
        /// Detalhe.
        /// </summary>
        public string Detalhe { get; set; }
    }
}
