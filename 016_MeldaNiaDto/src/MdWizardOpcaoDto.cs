/*
 * Describes one answer option of a wizard question: linked product detail, quantity bounds and
 * step, notes, order and value with an optional promotional price.
 */
using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de WizardPerguntaOpcao </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdWizardOpcaoDto
    {
        #region Código Classe

        public int CodigoOpcao { get; set; }
        public int? CodigoProdutoDetalhe { get; set; }
        public string Observacao { get; set; }
        public string ObservacaoCupom { get; set; }
        public decimal QtdMin { get; set; }
        public decimal QtdMax { get; set; }
        public decimal MultiploDe { get; set; }
        public decimal? PrecoPromo { get; set; }
        public string Descricao { get; set; }
        public short Ordem { get; set; }
        public string CodigoGuidOpcao { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// PrecoPromo wins whenever set: Valor 10 and PrecoPromo 8 give 8, PrecoPromo null gives
        /// 10, and PrecoPromo 0 gives 0.
        /// </summary>
        public decimal ValorEfetivoOpcaoResposta => PrecoPromo ?? Valor;
        public string CodigoGuid { get; set; }

        #endregion Código Classe
    }
}
