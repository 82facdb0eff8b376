using Consumer.Resources.Mobile.Comanda;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    /// <summary>
    /// View model for one wizard question and its answers. TipoResposta decides which min/max pair
    /// applies. The Int16 response counts hold whole numbers up to 32767, while the Decimal item
    /// quantities allow fractions such as 0.5. Opcoes and OpcoesEscolhidas have no initializer, so
    /// they stay null until assigned; consumers must handle null as well as empty lists. Nothing
    /// here checks the format of ColorHex.
    /// </summary>
    public class WizardPerguntaViewModel
    {
        /// <summary>
        /// Código da pergunta
        /// </summary>        
        [Display(Name = nameof(CodigoPergunta), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public Int32 CodigoPergunta { get; set; }

        /// <summary>
        /// Descrição da pergunta
        /// </summary>         
        [Display(Name = nameof(Descricao), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public string Descricao { get; set; }

        /// <summary>
        /// Instrução da pergunta
        /// </summary>          
        [Display(Name = nameof(Instrucao), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public string Instrucao { get; set; }

        /// <summary>
        /// Quantidade mínima de respostas (caso o tipo de resposta seja múltipla escolha)
        /// </summary>         
        [Display(Name = nameof(QtdRespostaMin), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public Int16 QtdRespostaMin { get; set; }

        /// <summary>
        /// Quantidade máxima de respostas (caso o tipo de resposta seja múltipla escolha)
        /// </summary>
        [Display(Name = nameof(QtdRespostaMax), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public Int16 QtdRespostaMax { get; set; }

        /// <summary>
        /// Quantidade de itens mínima (caso o tipo de resposta seja quantitativo)
        /// </summary>
        [Display(Name = nameof(QtdItensMin), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public Decimal QtdItensMin { get; set; }

        /// <summary>
        /// Quantidade de itens máxima (caso o tipo de resposta seja quantitativo)
        /// </summary>
        [Display(Name = nameof(QtdItensMax), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public Decimal QtdItensMax { get; set; }

        /// <summary>
        /// Tipo da resposta
        /// </summary>
        [Display(Name = nameof(TipoResposta), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public WizardTiposRespostas TipoResposta { get; set; }

        /// <summary>
        /// Cor background - HexValue
        /// </summary>
        [Display(Name = nameof(ColorHex), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public String ColorHex { get; set; }

        /// <summary>
        /// Opções
        /// </summary>
        [Display(Name = nameof(Opcoes), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public List<WizardOpcaoViewModel> Opcoes { get; set; }

        /// <summary>
        /// Opções escolhidas
        /// </summary>
        [Display(Name = nameof(OpcoesEscolhidas), ResourceType = typeof(WizardPerguntaViewModelRes))]
        public List<WizardOpcaoEscolhidaViewModel> OpcoesEscolhidas { get; set; }
    }
}
