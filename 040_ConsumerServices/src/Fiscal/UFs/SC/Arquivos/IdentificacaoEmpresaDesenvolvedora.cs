/*
 * Same fixed-width identification block for the developer company, kept as its own type for the W2
 * and Z2 records. RetornarIdentificacaoDesenvolvedora fills both registrations with 14 spaces.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public class IdentificacaoEmpresaDesenvolvedora : IIdentificacaoEmpresa
    {
        [StringLength(14, MinimumLength = 14)]
        public string Cnpj { get; set; }

        [StringLength(14, MinimumLength = 14)]
        public string InscricaoEstadual { get; set; }
        
        [StringLength(14, MinimumLength = 14)]
        public string InscricaoMunicipal { get; set; }

        [StringLength(50, MinimumLength = 50)]
        public string RazaoSocial { get; set; }
    }
}
