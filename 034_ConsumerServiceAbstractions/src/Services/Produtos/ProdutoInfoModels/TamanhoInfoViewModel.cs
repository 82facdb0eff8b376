/*
 * Size view model. Descricao and Sigla are each required and limited to 30 characters, but only
 * when data-annotation validation is run on the object.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels
{
    public class TamanhoInfoViewModel
    {
        public int Codigo { get; set; }
        public int CodigoProdutoPersonalizado { get; set; }

        [Required, StringLength(30)]
        public string Descricao { get; set; }

        [Required, StringLength(30)]
        public string Sigla { get; set; }

        public short QtdMaximaPartes { get; set; }
    }
}
