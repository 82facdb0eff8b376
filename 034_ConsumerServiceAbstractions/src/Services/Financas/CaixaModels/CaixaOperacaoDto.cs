/*
 * One cash register movement, tied to a register and a payment method, with an optional payable
 * link. Entry and exit amounts are separate nullable values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Financas.CaixaModels
{
    [Serializable]
    public class CaixaOperacaoDto
    {
        [Key]
        public int Codigo { get; set; }
        public int CodigoCaixa { get; set; }
        public int CodigoFormaPagamento { get; set; }
        public int? CodigoContasPagar { get; set; }

        /// <summary>
        /// Required rejects null and empty strings, and StringLength(1) limits the value to a
        /// single character. A new instance starts with "E".
        /// </summary>
        [Required, StringLength(1)]
        public string Tipo { get; set; } = "E";

        public DateTime DataOperacao { get; set; }
        /// <summary>
        /// Both amounts are nullable, and nothing here prevents both or neither from being set.
        /// </summary>
        public decimal? ValorEntrada { get; set; }
        public decimal? ValorSaida { get; set; }

        [StringLength(200)]
        public string Observacao { get; set; }
    }
}
