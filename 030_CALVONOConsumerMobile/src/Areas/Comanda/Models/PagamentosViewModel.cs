/*
 * Carries an order's payment summary for display: a set of monetary totals, fiscal-document fields
 * and the recorded payments. It also declares a separate row class describing one payment. All
 * values are plain settable properties, with labels taken from PagamentosViewModelRes through
 * Display keys.
 */
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.Resources.Mobile.Comanda;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class PagamentosViewModel
    {
        [Display(Name = "NumeroMesa", ResourceType = typeof(PagamentosViewModelRes))]
        public int NumeroMesa { get; set; }

        [Display(Name = "CodigoPedido", ResourceType = typeof(PagamentosViewModelRes))]
        public int CodigoPedido { get; set; }

        [Display(Name = "ValorDesconto", ResourceType = typeof(PagamentosViewModelRes))]
        public decimal ValorDesconto { get; set; }

        [Display(Name = "ValorTotalItens", ResourceType = typeof(PagamentosViewModelRes))]
        public decimal ValorTotalItens { get; set; }

        [Display(Name = "ValorTotalServico", ResourceType = typeof(PagamentosViewModelRes))]
        public decimal ValorTotalServico { get; set; }

        [Display(Name = "ValorTotalIva", ResourceType = typeof(PagamentosViewModelRes))]
        public decimal ValorTotalIva { get; set; }

        /// <summary>
        /// Nothing here ties ValorTotalPagar, ValorTotalPago and ValorRestantePagar together, so
        /// whatever fills the model supplies each value as it should be shown.
        /// </summary>
        [Display(Name = "ValorTotalPagar", ResourceType = typeof(PagamentosViewModelRes))]
        public decimal ValorTotalPagar { get; set; }

        [Display(Name = "ValorTotalPago", ResourceType = typeof(PagamentosViewModelRes))]
        public decimal ValorTotalPago { get; set; }

        [Display(Name = "ValorRestantePagar", ResourceType = typeof(PagamentosViewModelRes))]
        public decimal ValorRestantePagar { get; set; }

        /// <summary>
        /// These are plain flags set by the caller, and the class does not derive them from the
        /// totals.
        /// </summary>
        [Display(Name = "HabilitarFechamentoPedido", ResourceType = typeof(PagamentosViewModelRes))]
        public bool HabilitarFechamentoPedido { get; set; }

        [Display(Name = "FiscalAtivo", ResourceType = typeof(PagamentosViewModelRes))]
        public bool FiscalAtivo { get; set; }

        /// <summary>
        /// TipoDocumentoEmissaoFiscal is a short with no range check here, and
        /// DocumentoEmissaoFiscal is stored as free text.
        /// </summary>
        [Display(Name = "TipoDocumentoEmissaoFiscal", ResourceType = typeof(PagamentosViewModelRes))]
        public short TipoDocumentoEmissaoFiscal { get; set; }

        [Display(Name = "DocumentoEmissaoFiscal", ResourceType = typeof(PagamentosViewModelRes))]
        public string DocumentoEmissaoFiscal { get; set; }

        /// <summary>
        /// The list element is PagamentoVisaoModel from the service layer, not the
        /// PagamentoViewModel declared below, and the list stays null unless the caller assigns it.
        /// </summary>
        [Display(Name = "Pagamentos", ResourceType = typeof(PagamentosViewModelRes))]
        public List<PagamentoVisaoModel> Pagamentos { get; set; }
    }

    /// <summary>
    /// A single payment line whose labels share the PagamentosViewModelRes resource class with the
    /// summary above.
    /// </summary>
    public class PagamentoViewModel
    {
        [Display(Name = "Codigo", ResourceType = typeof(PagamentosViewModelRes))]
        public int Codigo { get; set; }

        [Display(Name = "FormaPagamentoOperadoraCartao", ResourceType = typeof(PagamentosViewModelRes))]
        public string FormaPagamentoOperadoraCartao { get; set; }

        [Display(Name = "Valor", ResourceType = typeof(PagamentosViewModelRes))]
        public decimal Valor { get; set; }

        [Display(Name = "Observacao", ResourceType = typeof(PagamentosViewModelRes))]
        public string Observacao { get; set; }
    }
}
