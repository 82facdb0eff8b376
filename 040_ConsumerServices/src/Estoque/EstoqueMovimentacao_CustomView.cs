/*
 * Flat view row for one stock movement, carrying user, product, order, cost and quantity fields as
 * set by whoever fills it. Two read-only properties are derived from other fields: TipoOperacao
 * turns the one-letter TipoOperacaoSigla into a text label, and EntradaOuSaida gives a one-letter
 * direction from the sign of QtdMovimentacao. Neither derived value is stored, so both change
 * whenever their source field changes.
 */
using CALVONO.Consumer.Data.Entities;
using System;

namespace Consumer.Services.Estoque
{
    public class EstoqueMovimentacao_CustomView
    {
        public int Codigo { get; set; }
        public int? CodigoUsuario { get; set; }      
        public int CodigoProduto { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public int? CodigoPedido { get; set; }

        public string NomeUsuario { get; set; }
        public DateTime DataHoraOperacao { get; set; }
        public string TipoOperacaoSigla { get; set; }
        public string TipoOperacao
        {
            get
            {
                // A null or unlisted code falls to the default case and yields an empty string, so
                // "X" gives "".
                switch (TipoOperacaoSigla)
                {
                    case "E":
                        return "Entrada";
                    case "D":
                        return "Devolução";
                    case "S":
                        return "Saída";
                    case "C":
                        return "Correção";
                    default:
                        return "";
                }
            }
        }
        public string TipoProduto { get; set; }
        public string CategoriaProduto { get; set; }
        public string NomeProduto { get; set; }
        public string UnidadeMedida { get; set; }
        public string Observacao { get; set; }
        public decimal? ValorCustoUnitario { get; set; }
        public decimal? EstoqueInicial { get; set; }
        public decimal? QtdMovimentacao { get; set; }
        public decimal? EstoqueFinal { get; set; }
        public decimal? ValorCompra { get; set; }

        public string EntradaOuSaida
        {
            get
            {
                // Comparisons with a null decimal? are false in C#, so both null and zero skip
                // both branches and give an empty string; 5 gives "E" and -2 gives "S".
                if (this.QtdMovimentacao > 0)
                    return "E";
                if (this.QtdMovimentacao < 0)
                    return "S";

                return "";
            }
        }
    }
}
