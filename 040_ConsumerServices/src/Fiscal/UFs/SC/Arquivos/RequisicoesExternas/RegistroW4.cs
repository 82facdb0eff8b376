using System.ComponentModel.DataAnnotations;
using Consumer.CommonObjects;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.RequisicoesExternas
{
    /// <summary>
    /// Every field is a string whose exact width is enforced by StringLength with equal minimum and
    /// maximum, so values must be padded before validation.
    /// </summary>
    public class RegistroW4
    {
        public static string Tipo => "W4";
     

        /// <summary>
        /// Origem RE
        /// </summary>
        [StringLength(20, MinimumLength = 20)]
        public string OrigemRE { get; set; }

        /// <summary>
        /// Identificador status RE
        /// </summary>
        [StringLength(1, MinimumLength = 1)]
        public string StatusRE { get; set; }

        /// <summary>
        /// Numero da Venda
        /// </summary>
        [StringLength(9, MinimumLength = 9)]
        public string NumeroRE { get; set; }

        /// <summary>
        /// Numero do DAV
        /// </summary>
        [StringLength(13, MinimumLength = 13)]
        public string NumeroDAV { get; set; }

        /// <summary>
        /// Numero da Pre-Venda
        /// </summary>
        [StringLength(10, MinimumLength = 10)]
        public string NumeroPreVenda { get; set; }

        /// <summary>
        /// Valor Total da Venda
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        public string ValorTotalRE { get; set; }
    }
}
