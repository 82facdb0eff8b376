using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de PromocaoProduto </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdPromocaoProdutoDto
    {
        #region Código Classe

        public int Codigo { get; set; }
        public int CodigoPromocao { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no promotional quantity or value; its meaning depends on
        /// Tipo.
        /// </summary>
        public decimal? ValorQtdPromocional { get; set; }

        /// <summary>
        /// D = De "qtd de" para "qtd de"
        /// P = Promoção por Porção
        /// </summary>
        public string Tipo { get; set; }

        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        /// <summary>
        /// Set when the row is deleted; null means the row is still active.
        /// </summary>
        public DateTime? DataDelete { get; set; }

        #endregion Código Classe
    }
}
