using CALVONO.Common.Fiscal;

namespace Consumer.Services.Fiscal.NFCe
{
    /// <summary>
    /// Identification data for a fiscal receipt. Numero stays null until a number is assigned.
    /// </summary>
    public class DadosIdentificacao
    {
        // Informações da estrutura de identificação (Cupom Fiscal)
        public int CodigoNumericoAleatorio { get; set; }
        public int Serie { get; set; }
        public int? Numero { get; set; }
        public AcoesNF Acao { get; set; }
        /// <summary>
        /// Emission type starts as Normal unless it is set explicitly.
        /// </summary>
        public TiposEmissaoNF TipoEmissao { get; set; } = TiposEmissaoNF.Normal;

        /// <summary>
        /// Grupo de métodos execução símultanea
        /// </summary>
        public string Grupo { get; set; }
    }
}
