/*
 * Describes one sellable menu entry. It flattens the product, category, size, custom variant and
 * product type into one object, and keeps each source's Guid and its insert, update and delete
 * timestamps. Nested lists carry combo options and combo questions, wizard questions and
 * complement groups. Two computed counters read those lists and return 0 when a list is null or
 * empty, so callers need no null checks of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaNia.Dto
{
    public class MdCardapioItemDto
    {
        public MdCardapioItemDto()
        {
            
        }

        public string TipoItem { get; set; }
        public int PrioridadeUpload { get; set; }
        
        public long Codigo { get; set; }

        public int CodigoCardapio { get; set; }

        public int CodigoProdutoDetalhe { get; set; }

        public int CodigoProduto { get; set; }
        public string NomeProduto { get; set; }

        public int CodigoCategoria { get; set; }
        public string NomeCategoria { get; set; }
        public short OrdemCategoria { get; set; }
        public short OrdemProduto { get; set; }

        public int? CodigoTamanho { get; set; }
        public string NomeTamanho { get; set; }
        public string SiglaTamanho { get; set; }

        public int? CodigoPersonalizado { get; set; }
        public string NomePersonalizado { get; set; }

        public int CodigoTipoProduto { get; set; }
        public string NomeTipoProduto { get; set; }

        public string Descricao { get; set; }

        public decimal ValorCusto { get; set; }

        public decimal ValorVenda { get; set; }
        

        /// <summary> O ValorMinimo será igual ao ValorVenda menos ValorDesconto(caso seja verdadeiro MostrarDesconto) </summary>
        public decimal ValorMinimo { get; set; }

        /// <summary>
        /// Nullable, so a missing promo price is kept apart from a promo price of zero.
        /// </summary>
        public decimal? ValorPromo { get; set; }

        public string UnidadeMedida { get; set; }

        public int? QuantidadeMaximaPartes { get; set; }

        public bool ApenasInterno { get; set; }

        public bool VendeOnline { get; set; }

        public bool VendeLocal { get; set; }

        // Produto de Complementos e Complementos de Produto
        public IList<int> ProdutosComplemento { get; set; }
        /// <summary>
        /// Both complement lists hold integer codes only, not full objects, and may be null.
        /// </summary>
        public IList<int> ComplementosProduto  { get; set; }

        // COMBO
        public List<MdComboOpcaoDto> MdComboOpcoesDto { get; set; }

        // WIZARD
        public List<MdWizardPerguntaDto> MdWizardPerguntaDto { get; set; }

        public string CodigoGuidProduto { get; set; }

        public bool TemFotoProduto { get; set; }

        public DateTime DataInsertProduto { get; set; }
        public DateTime? DataUpdateProduto { get; set; }
        public DateTime? DataDeleteProduto { get; set; }
        public string CodigoGuidCategoria { get; set; }

        public DateTime DataInsertCategoria { get; set; }
        public DateTime? DataUpdateCategoria { get; set; }
        public DateTime? DataDeleteCategoria { get; set; }
        public DateTime DataInsertTipoProduto { get; set; }
        public DateTime? DataUpdateTipoProduto { get; set; }
        public DateTime? DataDeleteTipoProduto { get; set; }
        public string CodigoGuidTamanho { get; set; }
        public DateTime DataInsertTamanho { get; set; }
        public DateTime? DataUpdateTamanho { get; set; }
        public DateTime? DataDeleteTamanho { get; set; }
        public string CodigoGuidPersonalizado { get; set; }
        public DateTime DataInsertPersonalizado { get; set; }
        public DateTime? DataUpdatePersonalizado { get; set; }
        public DateTime? DataDeletePersonalizado { get; set; }

        /// <summary>
        /// Complement groups reuse the wizard question type, so each group's options sit in its
        /// MdWizardOpcaoDto collection, which QtdComplementos sums.
        /// </summary>
        public List<MdWizardPerguntaDto> MdComplementoDto { get; set; }
        public List<MdComboPerguntaDto> MdComboPerguntaDto { get; set; }

        /// <summary>
        /// Counts complement options, not groups: it adds up the size of each group's
        /// MdWizardOpcaoDto and counts a null option collection as zero. For example, groups with
        /// 3, null and 2 options give 5.
        /// </summary>
        public int QtdComplementos
        {
            get
            {
                //confere se esta nulo ou se nao tem nenhum complemento
                if (MdComplementoDto == null || MdComplementoDto.Count <= 0 || !MdComplementoDto.Any(p => p.MdWizardOpcaoDto != null))
                {
                    // Reached when the list is null, empty, or every group has a null option
                    // collection; the null-list case matters most, since calling Sum on a null
                    // list would throw.
                    return 0;
                }

                //retorna soma da contagem dos complementos
                return MdComplementoDto.Sum(c => c.MdWizardOpcaoDto?.Count ?? 0);

            }
        }

        /// <summary>
        /// Unlike QtdComplementos, this counts the questions themselves, not their options.
        /// </summary>
        public int QtdPerguntasWizard
        {
            get
            {
                //confere se esta nulo ou se nao tem nenhuma pergunta do wizard
                if (this.MdWizardPerguntaDto == null || this.MdWizardPerguntaDto.Count <= 0)
                {
                    return 0;
                }

                //retorna soma da contagem das perguntas
                return this.MdWizardPerguntaDto.Count;
            }
        }
    }
}
