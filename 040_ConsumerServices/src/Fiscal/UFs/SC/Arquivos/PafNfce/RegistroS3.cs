using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro S3 - Identificação dos Itens do Consumo
    /// </summary>
    public class RegistroS3
    {
        /// <summary>
        /// Static type code for consumption item lines.
        /// </summary>
        public static string Tipo => "S3";

        /// <summary>
        /// Static and shared by every S3 instance.
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// CNPJ do Contribuinte
        /// </summary>
        public static string Cnpj { get; set; }

        /// <summary>
        /// Together with HoraAbertura and NumeroMesaConta, it must repeat the values of the
        /// matching S2 line.
        /// </summary>
        [StringLength(8, MinimumLength = 8)]
        /// <summary>
        /// Data de abertura do atendimento da mesa ou conta
        /// </summary>
        public string DataAbertura { get; set; }

        [StringLength(6, MinimumLength = 6)]
        /// <summary>
        /// Hora de abertura do atendimento
        /// </summary>
        public string HoraAbertura { get; set; }

        [StringLength(13, MinimumLength = 13)]
        /// <summary>
        /// Número único da mesa ou conta no atendimento
        /// </summary>
        public string NumeroMesaConta { get; set; }

        [StringLength(14, MinimumLength = 14)]
        public string CodigoProduto { get; set; }

        [StringLength(100, MinimumLength = 100)]
        public string Descricao { get; set; }

        [StringLength(7, MinimumLength = 7)]
        public string Quantidade { get; set; }

        [StringLength(3, MinimumLength = 3)]
        public string Unidade { get; set; }

        [StringLength(8, MinimumLength = 8)]
        public string ValorUnitario { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string CasasDecQuantidade { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string CasasDecValorUnitario { get; set; }
    }
}
