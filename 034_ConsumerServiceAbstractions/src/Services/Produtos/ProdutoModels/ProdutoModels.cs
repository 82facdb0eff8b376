/*
 * Product DTOs and save parameters. Sale results nest in three levels: ProdutoVendaRespostaDto
 * holds ProdutoVendaListaDto groups, and each group has a TiposResultadoProdutoVenda tag and its
 * ProdutoVendaDto items. Both container constructors create empty lists, so a freshly built
 * instance has empty lists rather than null ones. SalvarComboParam, SalvarDetalheParam and
 * SalvarParam extend BaseParam with an optional moment plus combos, a detail or a product.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Fiscal.ConfigIcmsModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoHubModels;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels
{
    public class ProdutoFichaDto
    {
        public ProdutoFichaDto()
        { }

        public int Codigo { get; set; }
        public int CodigoProdutoDetalhe { get; set; }

        public decimal? Quantidade { get; set; }
        public decimal? PrecoPromocional { get; set; }
    }

    [Serializable]
    public class ProdutoVendaDto
    {
        public ProdutoVendaDto()
        { }

        [Key]
        public int Codigo { get; set; }

        public string CodigoPersonalizado { get; set; }

        public ProdutoTipos Tipo { get; set; }

        /// <summary>
        /// Nome must be present and at most 100 characters long, but only when data annotations are
        /// validated.
        /// </summary>
        [Required, StringLength(100)]
        public string Nome { get; set; }

        public string Categoria { get; set; }
    }

    [Serializable]
    public class ProdutoVendaListaDto
    {
        public ProdutoVendaListaDto()
        {
            this.Itens = new List<ProdutoVendaDto>();
        }

        public TiposResultadoProdutoVenda Tipo { get; set; }
        public List<ProdutoVendaDto> Itens { get; set; }
    }

    [Serializable]
    public class ProdutoVendaRespostaDto
    {
        public ProdutoVendaRespostaDto()
        {
            this.Itens = new List<ProdutoVendaListaDto>();
        }

        public List<ProdutoVendaListaDto> Itens { get; set; }
    }

    public class SalvarComboParam : BaseParam
    {
        public DateTime? Momento { get; set; }
        public List<ComposicaoComboDto> Combos { get; set; }
    }

    public class SalvarDetalheParam : BaseParam
    {
        public DateTime? Momento { get; set; }
        public ProdutoDetalheDto Detalhe { get; set; }
    }

    public class SalvarParam : BaseParam
    {
        public DateTime? Momento { get; set; }
        public ProdutoDto Produto { get; set; }
    }
}
