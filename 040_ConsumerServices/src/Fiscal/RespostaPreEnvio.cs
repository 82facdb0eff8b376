/*
 * Pre-send outcome: an emitted flag and validation results; Validacoes starts null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal
{
    public class RespostaPreEnvio
    {
        public bool PedidoEmitido { get; set; }
        public List<ValidationResult> Validacoes { get; set; }
    }
}
