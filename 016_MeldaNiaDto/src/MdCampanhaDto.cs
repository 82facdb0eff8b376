/*
 * Describes a campaign with its name, type, purchase and exchange scores, singular and plural
 * currency wording, status and validity dates, plus two lists of product lines for purchase and
 * exchange. The data-annotation attributes mark required fields and cap string lengths for
 * whatever validator reads them. Each item class repeats the insert, update and delete timestamps
 * that the campaign itself carries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MeldaNia.Dto
{
    public class MdCampanhaDto
    {
        public int CodigoFirebird { get; set; }

        /// <summary>
        /// Required and StringLength only take effect when something such as model binding or
        /// Validator.TryValidateObject checks the object; assigning the property directly enforces
        /// nothing.
        /// </summary>
        [Required]
        [StringLength(80)]
        public string Nome { get; set; }

        [Required]
        [StringLength(20)]
        public string Tipo { get; set; }

        public decimal PontuacaoCompra { get; set; }

        public decimal PontuacaoTroca { get; set; }

        [Required]
        [StringLength(40)]
        public string MoedaSingular { get; set; }

        [Required]
        [StringLength(40)]
        public string MoedaPlural { get; set; }

        [Required]
        [StringLength(20)]
        public string Status { get; set; }

        public int Validade { get; set; }

        [DataType(DataType.Date)]
        public DateTime? DataLimite { get; set; }

        [DataType(DataType.Date)]
        public DateTime? DataExpirar { get; set; }

        [Required]
        [StringLength(1)]
        public string VerificaComplementos { get; set; }

        [StringLength(255)]
        public string Observacao { get; set; }

        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }

        /// <summary>
        /// Both lists stay null unless assigned, so code that iterates them must check first.
        /// </summary>
        public List<MdCampanhaItemCompraDto> ItemCompra { get; set; }
        public List<MdCampanhaItemTrocaDto> ItemTroca { get; set; }
    }

    public class MdCampanhaItemCompraDto
    {
        public string CodigoGuidPDV { get; set; }
        public int CodigoProdutoDetalheFirebird { get; set; }
        public int? ValorCompra { get; set; }

        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }
    }

    public class MdCampanhaItemTrocaDto
    {
        public string CodigoGuidPDV { get; set; }
        public int CodigoProdutoDetalheFirebird { get; set; }
        public int? ValorTroca { get; set; }

        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }
    }
}
