/*
 * Carries one product's identity, classification and tax settings as a flat record. Beside the
 * name, type, unit and kitchen data, it holds fiscal fields: NCM and CEST codes, the ICMS
 * configuration, and the PIS and COFINS situation codes, rate types and rates.
 */
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels
{
    public class ProdutoDto
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public ProdutoTipos TipoProduto { get; set; }
        public bool Descontinuado { get; set; }
        public bool Personalizavel { get; set; }
        public string CodigoPersonalizado { get; set; }
        public int CodigoEtiqueta { get; set; }
        /// <summary>
        /// A nullable short, matching the short Codigo of the unit records in
        /// UnidadeComercializacaoDto.
        /// </summary>
        public short? CodigoUnidadeMedida { get; set; }
        public string SiglaUnidadeMedida { get; set; }
        public bool ItemCozinha { get; set; }
        public int? CodigoCozinha { get; set; }
        public bool IsentoTaxaServico { get; set; }
        public bool EstoqueControlado { get; set; }
        public string Descricao { get; set; }
        public string ModoPreparo { get; set; }
        public bool UtilizaNFCe { get; set; }
        public string Ncm { get; set; }
        public string Cest { get; set; }
        public decimal? AliquotaTransparencia { get; set; }
        public string CodBeneficioFiscal { get; set; }
        public short? CodigoIndicadorProducao { get; set; }
        /// <summary>
        /// UsaConfigIcms sits beside a nullable CodigoConfigIcms; the type itself does not tie the
        /// flag to whether the code is set.
        /// </summary>
        public bool UsaConfigIcms { get; set; }
        public short? CodigoConfigIcms { get; set; }
        public string CodigoSituacaoTributariaPis { get; set; }
        public string TipoAliquotaPis { get; set; }
        public decimal? AliquotaPis { get; set; }
        public string CodigoSituacaoTributariaCofins { get; set; }
        public string TipoAliquotaCofins { get; set; }
        public decimal? AliquotaCofins { get; set; }
        public string ExTipi { get; set; }
    }
}
