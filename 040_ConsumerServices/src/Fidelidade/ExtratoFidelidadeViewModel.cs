/*
 * One entry of a loyalty statement, with balances before and after and a credit or a debit. It
 * adds two computed properties for display: a signed amount and the entry's month and year as
 * text.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace Consumer.Services.Fidelidade
{
    public class ExtratoFidelidadeViewModel
    {
        public long Codigo { get; set; }

        public int? CodigoItemPedido { get; set; }

        [Display(Name = "Data")]
        public DateTime DataInsert { get; set; }

        public DateTime? DataDelete { get; set; }

        [Display(Name = "Saldo Anterior")]
        public decimal SaldoAnterior { get; set; }

        [Display(Name = "Saldo Final")]
        public decimal SaldoFinal { get; set; }

        [Display(Name = "Crédito")]
        public decimal? ValorCredito { get; set; }

        [Display(Name = "Débito")]
        public decimal? ValorDebito { get; set; }

        [Display(Name = "Observação")]
        public string Observacao { get; set; }

        /// <summary>
        /// The credit is returned as is and the debit is negated, so a debit of 15 gives -15. If
        /// both are set, the credit wins and the debit is ignored. If neither is set, the result is
        /// null.
        /// </summary>
        public decimal? Valor
        {
            get
            {
                if(this.ValorCredito.HasValue)
                {
                    return this.ValorCredito.Value;
                }

                if (this.ValorDebito.HasValue)
                {
                    return this.ValorDebito.Value * -1;
                }

                return null;
            }
        }

        /// <summary>
        /// The month name and the digits follow the current culture, giving text such as the full
        /// month name, " / ", then the four-digit year.
        /// </summary>
        public string DataFormatoMesAno
        {
            get
            {
                return this.DataInsert.ToString("MMMM / yyyy");
            }
        }

        public Guid? GuidPedidoMeldaNia { get; set; }

    }
}
