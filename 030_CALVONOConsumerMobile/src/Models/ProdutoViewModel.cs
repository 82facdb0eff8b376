/*
 * Product row for views and forms, holding code, category, description, unit value and quantity.
 * Labels and the validation message for the code come from ProdutoViewModelRes resources.
 */
using Consumer.Resources.Mobile.Comanda.App.Models;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Models
{
    public class ProdutoViewModel
    {
        /// <summary>
        /// The parameterless constructor lets MVC model binding create instances; the derived
        /// ProdutoTamanhoViewModel also declares one.
        /// </summary>
        public ProdutoViewModel()
        {
        }

        /// <summary>
        /// Sets four fields; CodigoCategoria keeps its default of zero.
        /// </summary>
        public ProdutoViewModel(int codigo, string descricao, decimal valor, decimal qtd)
        {
            Codigo = codigo;
            Descricao = descricao;
            Valor = valor;
            Qtd = qtd;
        }

        [Required(ErrorMessageResourceName = nameof(ProdutoViewModelRes.Codigo),
            ErrorMessageResourceType = typeof(ProdutoViewModelRes))]
        public int Codigo { get; set; }

        [Display(Name = nameof(ProdutoViewModelRes.CodigoCategoria), ResourceType = typeof(ProdutoViewModelRes))]
        public int CodigoCategoria { get; set; }

        [Display(Name = nameof(ProdutoViewModelRes.Descricao), ResourceType = typeof(ProdutoViewModelRes))]
        public string Descricao { get; set; }

        [Display(Name = nameof(ProdutoViewModelRes.Valor), ResourceType = typeof(ProdutoViewModelRes))]
        public decimal Valor { get; set; }

        [Display(Name = nameof(ProdutoViewModelRes.Qtd), ResourceType = typeof(ProdutoViewModelRes))]
        public decimal Qtd { get; set; }
    }

}
