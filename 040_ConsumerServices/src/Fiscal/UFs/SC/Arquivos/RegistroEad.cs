/*
 * Signature record: the three-character type "EAD" plus a 256-character signature, 259 characters
 * per line.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public class RegistroEad 
    {
        public static string Tipo
        {
            get { return "EAD"; }
        }
        
        [StringLength(256, MinimumLength = 256)]
        public string AssinaturaDigital { get; set;  }
    }
}
