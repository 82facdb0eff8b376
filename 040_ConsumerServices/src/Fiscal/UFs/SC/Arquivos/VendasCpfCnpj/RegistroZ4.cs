/*
 * One sales total line: document number, total value, period start and end dates, and the
 * generation date and time. The exact widths add up to 58 characters after the "Z4" type, 60 per
 * line.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.VendasCpfCnpj
{
    public class RegistroZ4
    {
        public static string Tipo
        {
            get { return "Z4"; }
        }

        [StringLength(14, MinimumLength = 14)]
        public string Cnpj { get; set; }
        
        /// <summary>
        /// Text from ConverterDecimal with two decimal places.
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        public string TotalizacaoMensal { get; set; }
        
        [StringLength(8, MinimumLength = 8)]
        public string DataInicial { get; set; }
        
        [StringLength(8, MinimumLength = 8)]
        public string DataFinal { get; set; }
        
        [StringLength(8, MinimumLength = 8)]
        public string DataGeracao { get; set; }
        
        [StringLength(6, MinimumLength = 6)]
        public string HoraGeracao { get; set; }
    }
}
