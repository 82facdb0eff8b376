using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro A2 - Totalizadores por Meio de Pagamento
    /// </summary>
    public class RegistroA2
    {
        /// <summary>
        /// Record type identifier. It is static, so it is not an instance property that a
        /// reflection pass over instance members would pick up as a data field.
        /// </summary>
        public static string Tipo => "A2";

        /// <summary>
        /// MinimumLength equal to the maximum means validation accepts only exactly 8 characters,
        /// so values must be padded before validation, not after.
        /// </summary>
        [StringLength(8, MinimumLength = 8)]
        /// <summary>
        /// Data da operação - formato AAAAMMDD
        /// </summary>
        public string Data { get; set; }

        [StringLength(25, MinimumLength = 25)]
        /// <summary>
        /// Meio Pagamento (25)
        /// </summary>
        public string MeioPagamento { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string CodigoTipoDocumento { get; set; }

        /// <summary>
        /// Amounts are kept as preformatted 12-character strings, so any formatting and padding has
        /// to be done by whoever fills the record.
        /// </summary>
        [StringLength(12, MinimumLength = 12)]
        /// <summary>
        /// Valor Total
        /// </summary>
        public string Valor { get; set; }

        /// <summary>
        /// Holds either a CPF or a CNPJ in 14 positions. An 11-digit CPF must be filled out to 14
        /// characters to pass the exact-length check.
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// Cpf/Cnpj do comprador
        /// </summary>
        public string CpfCnpj { get; set; }

        [StringLength(10, MinimumLength = 10)]
        public string NroDocumento { get; set; }
    }
}
