/*
 * Data for a new current-account entry for a customer, with optional links to user, order, payment
 * and a reversed entry.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Financas.ContaCorrenteModels
{
    public class NovoContaCorrenteModel
    {
       public int CodigoCliente { get; set; }
       public int? CodigoUsuario { get; set; }
       public int? CodigoPedido { get; set; }
       public int? CodigoPagamento { get; set; }
       /// <summary>
       /// Credit and debit are both nullable, and nothing here enforces that exactly one of them is
       /// set.
       /// </summary>
       public decimal? Credito { get; set; }
       public decimal? Debito { get; set; }
       /// <summary>
       /// Limits the note to 200 characters when validated; a null note passes.
       /// </summary>
       [StringLength(200)]
       public string Observacao { get; set; }
       public int? CodigoContaEstornada { get; set; }
    }
}
