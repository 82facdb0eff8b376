/*
 * Describes one wizard question: its text and order, bounds on how many answers and how many items
 * may be chosen, and its list of MdWizardOpcaoDto options.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de WizardPergunta </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdWizardPerguntaDto
    {
        #region Código Classe

        public int CodigoPergunta { get; set; }
        public string Descricao { get; set; }
        public short Ordem { get; set; }
        /// <summary>
        /// Answer counts are short and item counts decimal; nothing here checks that a minimum
        /// stays under its maximum.
        /// </summary>
        public short QtdRespostaMin { get; set; }
        public short QtdRespostaMax { get; set; }
        public decimal QtdItensMin { get; set; }
        public decimal QtdItensMax { get; set; }
        public List<MdWizardOpcaoDto> MdWizardOpcaoDto { get; set; }
        public string CodigoGuidPergunta { get; set; }
        public bool RespostasSaoProdutos { get; set; }

        #endregion Código Classe
    }
}
