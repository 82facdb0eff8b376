/*
 * Defines the input and output shapes for stock movements. LancamentoEstoqueParam holds the
 * optional note, user code and moment that three derived parameter types share. Those types add a
 * product-detail code and quantity, or a list of integer codes. NovaMovimentacaoModel repeats
 * these fields in one flat type. Two response types return either a new code with an optional
 * final quantity, or a list of items that lack stock.
 */
using CALVONO.Common;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Produtos.EstoqueModels
{
    public class LancamentoEstoqueParam
    {
        public string Observacao { get; set; }
        public int? CodigoUsuario { get; set; }
        public DateTime? Momento { get; set; }
    }

    public class LancamentoEstoqueEntradaParam : LancamentoEstoqueParam
    {
        public int CodigoProdutoDetalhe { get; set; }
        public decimal QuantidadeItem { get; set; }
        public bool LancamentoInicial { get; set; }
    }

    public class LancamentoEstoqueDevolucaoParam : LancamentoEstoqueParam
    {
        public List<int> DevolucaoEstoque { get; set; }
    }

    public class LancamentoSaidaFichaParam : LancamentoEstoqueParam
    {
        public int CodigoProdutoDetalhe { get; set; }
        public decimal QuantidadeItem { get; set; }
        public string NomeProdutoOrigem { get; set; }
    }

    public class NovaMovimentacaoModel
    {
        /// <summary>
        /// Defaults to TiposMovimentacao.Saida, so a caller that never sets Tipo records that kind
        /// of movement.
        /// </summary>
        public string Tipo { get; set; } = TiposMovimentacao.Saida;
        public int CodigoProdutoDetalhe { get; set; }
        public decimal Quantidade { get; set; }
        public int? CodigoItemPedido { get; set; }
        public int? CodigoUsuario { get; set; }
        public string Observacao { get; set; }
        public DateTime? Momento { get; set; }
        public bool LancamentoInicial { get; set; }
    }

    public class NovaMovimentacaoResposta
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Nullable, so a response can omit the final stock quantity and still give the new code.
        /// </summary>
        public decimal? QtdEstoqueFinal { get; set; }
    }

    public class EstoqueSaidaResposta
    {
        public List<ItemSemEstoque> SemEstoque { get; set; }
    }

    public class ItemSemEstoque
    {
        public int CodigoProdutoDetalhe { get; set; }
        public string NomeProduto { get; set; }
        public string TipoProduto { get; set; }
        public string NomeProdutoOrigem { get; set; }
    }
}
