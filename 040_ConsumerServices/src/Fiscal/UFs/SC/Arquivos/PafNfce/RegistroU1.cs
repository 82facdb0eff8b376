/*
 * Carries company identification as four fixed-width strings and satisfies IIdentificacaoEmpresa.
 * Unlike the static Cnpj of D2, E2, J1 and the other records, this one is an instance property, so
 * each U1 object holds its own value.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro U1 - Informações sobre a Empresa Desenvolvedora
    /// </summary>
    public class RegistroU1 : IIdentificacaoEmpresa
    {
        public static string Tipo => "U1";

        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// CNPJ do Contribuinte
        /// </summary>
        public string Cnpj { get; set;}

        [StringLength(14, MinimumLength = 14)]
        public string InscricaoEstadual { get; set; }	

        [StringLength(14, MinimumLength = 14)]
        public string InscricaoMunicipal { get; set; }	

        [StringLength(50, MinimumLength = 50)]
        public string RazaoSocial { get; set; }
    }
}
