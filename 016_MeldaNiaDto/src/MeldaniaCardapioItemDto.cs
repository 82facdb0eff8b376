/*
 * Describes one item of a published menu, flattened: the owning menu code, product codes, name,
 * description, category name as text, image bytes, price and audit dates.
 */
using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de MeldaniaCardapioItem </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MeldaniaCardapioItemDto
    {
        #region Código Classe

        public int CodigoCardapio { get; set; }
        public int CodigoFirebird { get; set; }
        public int CodigoProduto { get; set; }
        public string NomeProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public string NomeCategoria { get; set; }
        /// <summary>
        /// Image kept as raw bytes inside the item, so each serialized item carries its full
        /// picture.
        /// </summary>
        public byte[] ImagemProduto { get; set; }
        public decimal Valor { get; set; }
        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }

        #endregion Código Classe
    }
}
