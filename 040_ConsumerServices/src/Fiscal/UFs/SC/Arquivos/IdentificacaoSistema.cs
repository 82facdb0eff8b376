/*
 * System identification: a 50-character name and a 10-character version, filled by
 * RetornarIdentificacaoSistema; base of RegistroZ3.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public class IdentificacaoSistema : IIdentificacaoSistema
    {
        [StringLength(50, MinimumLength = 50)]
        public string Nome { get; set; }
        
        [StringLength(10, MinimumLength = 10)]
        public string Versao { get; set; }
    }
}
