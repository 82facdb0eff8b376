/*
 * Company identification block with exact widths: 14 characters each for CNPJ, IE and municipal
 * registration, and 50 for the name. Padding in ArquivoService produces these widths, and the
 * attributes act only when a validator runs.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public class IdentificacaoEmpresa : IIdentificacaoEmpresa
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
