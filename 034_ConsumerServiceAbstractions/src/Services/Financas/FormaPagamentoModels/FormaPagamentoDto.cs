/*
 * A payment method record with description, active, online and system flags, a fiscal code and an
 * optional card credential code.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Financas.FormaPagamentoModels
{
    public class FormaPagamentoDto
    {
        [Key]
        public int Codigo { get; set; }

        /// <summary>
        /// Description is required and limited to 255 characters when validated.
        /// </summary>
        [Required, StringLength(255)]
        public string Descricao { get; set; }

        public bool Ativo { get; set; }

        public int CodigoFiscal { get; set; }

        public bool Online { get; set; }

        /// <summary>
        /// Nullable, so Sistema has three states: true, false and unknown.
        /// </summary>
        public bool? Sistema { get; set; }

        public short? CodigoCredenciadoraCartao { get; set; }
    }
}
