/*
 * One row of ConfigIcmsService.Pesquisar results: code, name, rates and the description texts of
 * related records.
 */
using System;

namespace Consumer.Services.Fiscal
{
    public class ResultadoPesquisaConfigIcms
    {
        /// <summary>
        /// Int32 here, while the service selects rows by an Int16 code.
        /// </summary>
        public Int32 Codigo { get; set; }
        public string Nome { get; set; }
        public string SituacaoTributaria { get; set; }
        public decimal? AliquotaIcms { get; set; }
        public decimal? PercentualReducaoBCIcms { get; set; }
        public string CfopDescricao{ get; set; }
        public string OrigemMercadoriaDescricao { get; set; }
        public string SituacaoTributariaDescricao { get; set; }
    }
}
