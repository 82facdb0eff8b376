using System;

namespace MeldaNia.Dto.CardapioPublicacao
{
    /// <summary>
    /// Dados de paginação para consultas paginadas
    /// </summary>
    [Serializable]
    public class PaginatedRequestData
    {
        /// <summary>
        /// Página atual solicitada (inicia em 1)
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Quantidade de itens por página
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Total de páginas disponíveis
        /// </summary>
        public int TotalPages { get; set; }

        /// <summary>
        /// Total de itens disponíveis em todas as páginas
        /// </summary>
        public int TotalItems { get; set; }

        /// <summary>
        /// Indica se é a primeira página
        /// </summary>
        public bool IsFirstPage => PageNumber == 1;

        /// <summary>
        /// Indica se é a última página
        /// </summary>
        public bool IsLastPage => PageNumber == TotalPages;
    }
}
