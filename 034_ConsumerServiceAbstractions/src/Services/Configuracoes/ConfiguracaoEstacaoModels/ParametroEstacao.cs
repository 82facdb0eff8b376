/*
 * Holds one station parameter, keyed by station code, group and parameter name. The StringLength
 * limits apply only where DataAnnotations validation is run.
 */
using System.ComponentModel.DataAnnotations;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoEstacaoModels
{
    public class ParametroEstacao : IParametroEstacao
    {
        public short CodigoEstacao { get; set; }
        
        /// <summary>
        /// Limited to 20 characters when validated.
        /// </summary>
        [StringLength(20)]
        public string Grupo { get; set; }
        
        /// <summary>
        /// Limited to 50 characters when validated.
        /// </summary>
        [StringLength(50)]
        public string Parametro { get; set; }
    }
}
