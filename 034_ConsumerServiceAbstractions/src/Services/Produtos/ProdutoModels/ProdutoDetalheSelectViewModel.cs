/*
 * Describes a selectable product detail whose equality and hash rest only on CodigoProdutoDetalhe.
 * Sets and Distinct use IEquatable, so they treat two entries with the same code as one even when
 * their names or prices differ.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels
{
    public class ProdutoDetalheSelectViewModel : IEquatable<ProdutoDetalheSelectViewModel>
    {
        public int  CodigoProdutoDetalhe { get; set; }
        public int  CodigoCategoriaProduto { get; set; }
        public string NomeCategoriaProduto { get; set; }
        public string NomeProduto { get; set; }
        public string NomeSimplesProduto { get; set; }
        public string Tipo { get; set; }
        public string Tamanho { get; set; }
        public string NomeProdutoExtendido { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// Formats Valor with the current culture's currency format, so the text after the dash
        /// changes with culture; NomeProduto "X" gives "X - " followed by that formatted amount.
        /// </summary>
        public string NomeProdutoValor => $"{NomeProduto} - {Valor.ToString("c")}";
        public string UnidadeComercializacao { get; set; }
        public decimal? PrecoCusto { get; set; }

        public bool Equals(ProdutoDetalheSelectViewModel other)
        {
            return CodigoProdutoDetalhe == other.CodigoProdutoDetalhe;
        }
        public override int GetHashCode()
        {
            return CodigoProdutoDetalhe.GetHashCode();
        }
    }
}
