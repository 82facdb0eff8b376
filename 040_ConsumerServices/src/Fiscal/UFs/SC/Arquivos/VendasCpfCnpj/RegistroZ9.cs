/*
 * Trailer for the sales file: developer CNPJ and IE, each 14 characters, and the Z4 line count in
 * six characters. With "Z9" in front, a line is 36 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.VendasCpfCnpj
{
    public class RegistroZ9
    {
        public static string Tipo
        {
            get { return "Z9"; }
        }

        [StringLength(14, MinimumLength = 14)]
        public string CnpjDesenvolvedora { get; set; }
        
        [StringLength(14, MinimumLength = 14)]
        public string InscricaoEstadualDesenvolvedora { get; set; }

        [StringLength(6, MinimumLength = 6)]
        public string TotalRegistrosZ4 { get; set; }
    }
}
