/*
 * Holds the form data for recording a payment against an order, along with two drop-down sources.
 * It also declares a second, flat class with an order code, an integer amount and several string
 * fields. Labels come from AddPagamentoViewModelRes through Display attributes, and ValorPorPessoa
 * is the only member computed from the others.
 */
using System.Web.Mvc;
using CALVONO.Common;
using Consumer.Resources.Mobile.Comanda;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class AddPagamentoViewModel
    {
        /// <summary>
        /// Display treats Name as the name of a static property on the given ResourceType, so the
        /// resource class must expose a property with that exact name or the label lookup fails.
        /// </summary>
        [Display(Name="CodigoPedido", ResourceType=typeof(AddPagamentoViewModelRes))]
        public int CodigoPedido { get; set; }

        [Display(Name="CodigoFormaPagto", ResourceType=typeof(AddPagamentoViewModelRes))]
        public int CodigoFormaPagto { get; set; }

        [Display(Name="CodigoOperadoraCartao", ResourceType=typeof(AddPagamentoViewModelRes))]
        public short? CodigoOperadoraCartao { get; set; }

        [Display(Name="DescricaoFormaPagto", ResourceType=typeof(AddPagamentoViewModelRes))]
        public string DescricaoFormaPagto { get; set; }

        [Display(Name="ValorTotal", ResourceType=typeof(AddPagamentoViewModelRes))]
        public decimal ValorTotal { get; set; }

        [Display(Name="ValorRestante", ResourceType=typeof(AddPagamentoViewModelRes))]
        public decimal ValorRestante { get; set; }

        [Display(Name="ValorRecebido", ResourceType=typeof(AddPagamentoViewModelRes))]
        public decimal ValorRecebido { get; set; }

        [Display(Name="NumeroAutorizacaoCartao", ResourceType=typeof(AddPagamentoViewModelRes))]
        public string NumeroAutorizacaoCartao { get; set; }

        [Display(Name="NsuTransacao", ResourceType=typeof(AddPagamentoViewModelRes))]
        public long? NsuTransacao { get; set; }

        /// <summary>
        /// Starts at 1, so a freshly created instance divides by one rather than by zero.
        /// </summary>
        [Display(Name="QtdPessoas", ResourceType=typeof(AddPagamentoViewModelRes))]
        public int QtdPessoas { get; set; } = 1;

        /// <summary>
        /// Rounds to two places with Math.Round's default banker's rounding: 100 over 3 people
        /// gives 33.33, and 0.25 over 2 gives 0.125, which rounds to 0.12. A QtdPessoas of 0 makes
        /// the getter throw DivideByZeroException.
        /// </summary>
        [Display(Name="ValorPorPessoa", ResourceType=typeof(AddPagamentoViewModelRes))]
        public decimal ValorPorPessoa => System.Math.Round(ValorTotal / QtdPessoas, 2);

        [Display(Name="CodigoPOS", ResourceType=typeof(AddPagamentoViewModelRes))]
        public int? CodigoPos { get; set; }

        public SelectList ListaOperadoraCartao { get; set; }

        public SelectList ListaPOS { get; set; }

        /// <summary>
        /// Indica se o formulário de pagamento eh referente a pagamento Cielo LIO.
        /// </summary>
        public bool IsCieloLio { get; set; }
    }

    public class AddPagamentoCieloViewModel
    {
        public int CodigoPedido { get; set; }

        public int CodigoFormaPagamento { get; set; }

        public string Bandeira { get; set; }

        public int ValorEmCentavos { get; set; }

        public string AuthCode { get; set; }

        public string CieloCode { get; set; }

        public string CieloResponseJson { get; set; }

        public int? CodigoPos { get; set; }
    }
}
