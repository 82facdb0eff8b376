/*
 * Models for wizard answers on an order. FormatacaoRespostaParam wraps one EscolhaRespostasModel
 * with a quantity, an optional collaborator and an origin. That model holds a main choice and
 * lists of answers and parts, each a WizardRespostaEscolhida. RespostaView is a display row whose
 * total is derived from its quantity and unit price. RespostasEscolhidasEdicao links a chosen
 * question, option or product detail to an item code.
 */
using System.Collections.Generic;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Services.Pedidos.WizardModels
{
    public class FormatacaoRespostaParam
    {
        public EscolhaRespostasModel Escolha { get; set; }
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Código do colaborador que está executando essa operação
        /// </summary>
        public int? CodigoColaborador { get; set; }

        /// <summary>
        /// Origem utilizada para a seleção
        /// </summary>
        public PedidoOrigens Origem { get; set; }
    }

    /// <summary>
    /// Principal is a single choice, while Respostas and Partes are lists. Nothing here creates the
    /// lists, so they stay null until they are assigned.
    /// </summary>
    public class EscolhaRespostasModel
    {
        public WizardRespostaEscolhida Principal { get; set; }
        public List<WizardRespostaEscolhida> Respostas { get; set; }
        public List<WizardRespostaEscolhida> Partes { get; set; }
    }

    public class RespostaView
    {
        public RespostaView()
        {
            this.Qtde = default(decimal?);
            this.Vunit = default(decimal?);
        }
        public string Descricao { get; set; }
        public int Ordem { get; set; }
        public string Tag { get; set; }
        public decimal? Qtde { get; set; }
        public decimal? Vunit { get; set; }
        /// <summary>
        /// The total is computed on every read and is never stored. When both Qtde and Vunit are
        /// set, it is their product, rounded to two places by decimal.Round, which rounds a
        /// midpoint to the even digit. If either one is null, the total is null, and the
        /// constructor starts both as null. Example: 3 × 1.335 = 4.005, which becomes 4.00, not
        /// 4.01.
        /// </summary>
        public decimal? Vtotal { 
            get {
                return this.Qtde.HasValue 
                    && this.Vunit.HasValue ? 
                    decimal.Round(this.Qtde.Value*this.Vunit.Value, 2) 
                    : default(decimal?);
            } 
        }
        public string Tipo {get;set;}
    }

    public class RespostasEscolhidasEdicao
    {		
        public int? CodigoDetalhePai { get; set; }
        public int? CodigoPergunta { get; set; }
        public int? CodigoOpcao { get; set; }
        public int? CodigoProdutoDetalhe { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public int CodigoItem { get; set; }
    }

    public class WizardRespostaEscolhida
    {
        public int? CodigoOpcao { get; set; }
        public int? CodigoProdutoDetalhe { get; set; }
        public string Descricao { get; set; }
        public WizardTiposRespostas TipoResposta { get; set; }
        public decimal? Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public bool ItemPai { get; set; }
        public string ObservacaoCupom { get; set; }
        public int CodigoItem { get; set; }
    }
}
