/*
 * Two lookup models, each with Codigo marked as the key. One is a delivery fee with a value and
 * optional estimated minutes; the other is an address option with a description and a street.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels
{
    public class TaxaEntregaModel
    {
        [Key]
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        public int? TempoEstimadoEmMinutos { get; set; }
    }

    public class OpcaoEnderecoModel
    {
        [Key]
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Logradouro { get; set; }        
    }
}
