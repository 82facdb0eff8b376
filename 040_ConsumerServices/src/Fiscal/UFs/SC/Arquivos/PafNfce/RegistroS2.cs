using System.ComponentModel.DataAnnotations;


namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro S2 - Identificação do Consumo
    /// </summary>
    public class RegistroS2
    {
        /// <summary>
        /// Static type code for table or tab consumption lines.
        /// </summary>
        public static string Tipo => "S2";
        /// <summary>
        /// CNPJ do Contribuinte
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        public static string Cnpj { get; set; }        

        /// <summary>
        /// AAAAMMDD. Together with HoraAbertura, it identifies when the table or tab was opened.
        /// </summary>
        [StringLength(8, MinimumLength = 8)]
        /// <summary>
        /// Data de abertura do atendimento da mesa ou conta formatado AAAAMMDD
        /// </summary>
        public string DataAbertura { get; set; }

        /// <summary>
        /// Hora de abertura do atendimento
        /// </summary>
        [StringLength(6, MinimumLength = 6)]
        public string HoraAbertura { get; set; }

        /// <summary>
        /// Same 13-character key as RegistroS3.NumeroMesaConta, which links items to their table or
        /// tab.
        /// </summary>
        [StringLength(13, MinimumLength = 13)]
        /// <summary>
        /// Número único da mesa ou conta no atendimento
        /// </summary>
        public string NumeroMesaConta { get; set; }

        [StringLength(13, MinimumLength = 13)]
        /// <summary>
        /// Valor Total do Atendimento
        /// </summary>
        public string ValorTotal { get; set; }

        /// <summary>
        /// Exactly 9 characters.
        /// </summary>
        [StringLength(9, MinimumLength = 9)]
        public string NumeroConferencia { get; set; }
    }
}
