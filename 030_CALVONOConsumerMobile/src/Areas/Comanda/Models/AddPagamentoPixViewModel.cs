/*
 * Carries the data for a Pix payment screen in the Comanda area: the order and payment-method
 * codes, the amounts, card and POS fields, dropdown lists, and the Pix transaction with its expiry
 * and an error message. Display labels for the annotated properties come from the
 * AddPagamentoViewModelRes resource class, looked up by each attribute's Name key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class AddPagamentoPixViewModel
    {
        [Display(Name = "CodigoPedido", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public int CodigoPedido { get; set; }

        [Display(Name = "CodigoFormaPagto", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public int CodigoFormaPagto { get; set; }

        [Display(Name = "CodigoOperadoraCartao", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public short? CodigoOperadoraCartao { get; set; }

        [Display(Name = "DescricaoFormaPagto", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public string DescricaoFormaPagto { get; set; }
        
        [Display(Name = "ValorTotal", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public decimal ValorTotal { get; set; }

        [Display(Name = "ValorRestante", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public decimal ValorRestante { get; set; }

        [Display(Name = "ValorRecebido", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public decimal ValorRecebido { get; set; }

        [Display(Name = "NumeroAutorizacaoCartao", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public string NumeroAutorizacaoCartao { get; set; }

        [Display(Name = "NsuTransacao", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public long? NsuTransacao { get; set; }

        /// <summary>
        /// Starts at 1, so ValorPorPessoa divides by one person unless a bound value replaces it. A
        /// value of 0 makes that getter throw DivideByZeroException.
        /// </summary>
        [Display(Name = "QtdPessoas", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public int QtdPessoas { get; set; } = 1;

        [Display(Name = "ValorPorPessoa", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public decimal ValorPorPessoa
        {
            // Read-only and recomputed on every access, rounded to two places with the default
            // half-to-even rule. For example, ValorTotal 100 and QtdPessoas 3 give 33.333...,
            // which becomes 33.33.
            get { return Math.Round(this.ValorTotal / this.QtdPessoas, 2); }
        }

        [Display(Name = "CodigoPOS", ResourceType = typeof(global::Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes))]
        public int? CodigoPos { get; set; }

        public SelectList ListaOperadoraCartao { get; set; }

        public SelectList ListaPOS { get; set; }

        /// <summary>
        /// This property and the two after it have no Display attribute, so their labels fall back
        /// to the property name.
        /// </summary>
        public TransacaoPagamentoPix TransacaoPagtoPix { get; set; }
        public DateTime ExpiresAt { get; set; }
        public string ErrorMessage { get; set; }
    }
}
