using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro D2 - Identificação do Cupom Fiscal
    /// </summary>
    public class RegistroD2
    {
        /// <summary>
        /// Static type code, shared by every D2 line.
        /// </summary>
        public static string Tipo => "D2";

        /// <summary>
        /// Static, so one value is shared by every D2 instance in the process. Setting it on one
        /// report changes it for all.
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// CNPJ do Contribuinte
        /// </summary>
        public static string Cnpj { get; set; }

        [StringLength(13, MinimumLength = 13)]
        public string Numero { get; set; }

        [StringLength(8, MinimumLength = 8)]
        /// <summary>
        /// Data no formato AAAAMMDD
        /// </summary>
        public string Data { get; set; }

        [StringLength(30, MinimumLength = 30)]
        public string Titulo { get; set; }

        /// <summary>
        /// Only 8 positions here, while the J1 totals use 14. A value that does not fit fails
        /// validation rather than being cut.
        /// </summary>
        [StringLength(8, MinimumLength = 8)]
        /// <summary>
        /// Valor Total do Cupom Fiscal
        /// </summary>
        public string ValorTotal { get; set; }

        [StringLength(40, MinimumLength = 40)]
        public string NomeCliente { get; set; }

        [StringLength(14, MinimumLength = 14)]
        public string CpfCnpjCliente { get; set; }
    }
}
