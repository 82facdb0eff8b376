namespace CALVONO.Common.Data
{
    /// <summary>
    /// Esta classe é usada para informar sobre a configuração da paginação.
    /// Util para converter números comuns de paginação para o formato que banco de dados usa.
    /// </summary>
    public class Pagination
    {
        public int PageSize { get; set; }

        public int PageNumber { get; set; }

        public int SkipCount { get; set; }

        /// <param name="pageSize">Número de resultados nas consultas.</param>
        private Pagination(int pageSize)
        {
            PageSize = pageSize;
        }

        /// <summary>
        /// Método que calcula a paginação de acordo com o número da página ou com a qtd de itens a ignorar.
        /// Caso nenhum dos dois seja informado, calcula para a primeira página.
        /// </summary>
        /// <param name="pageSize">Tamanho das páginas.</param>
        /// <param name="pageNumb">Número da página.</param>
        /// <param name="skipCnt">Qtd de itens a ignorar.</param>
        public static Pagination Calculate(int pageSize, int? pageNumb, int? skipCnt)
        {
            Pagination pagination = new Pagination(pageSize);

            // A page number wins over a skip count when both are given.
            if (pageNumb.HasValue)
            {
                pagination.PageNumber = pageNumb.Value;
                // Page 3 with size 20 skips 40; pages are numbered from 1.
                pagination.SkipCount = (pageNumb.Value - 1) * pageSize;
            }
            else if (skipCnt.HasValue)
            {
                pagination.SkipCount = skipCnt.Value;
                // Skip 45 with size 20 gives page 3; a pageSize of zero throws
                // DivideByZeroException here.
                pagination.PageNumber = skipCnt.Value / pageSize + 1;
            }
            else
            {
                pagination = Calculate(pageSize, 1, null);
            }

            return pagination;
        }

        /// <summary>
        /// Método que calcula a paginação de acordo com a página atual informada.
        /// </summary>
        /// <param name="pageSize">Tamanho das páginas.</param>
        /// <param name="currentPage">Página atual.</param>
        public static Pagination GetPaginationByCurrentPage(int pageSize, int currentPage)
        {
            return Pagination.Calculate(pageSize, currentPage, null);
        }

        /// <summary>
        /// Método que calcula a paginação de acordo com o skipCount informado.
        /// </summary>
        /// <param name="pageSize">Tamanho das páginas.</param>
        /// <param name="skipCount">Qtd de itens a ignorar.</param>
        public static Pagination GetPaginationBySkipCount(int pageSize, int skipCount)
        {
            return Pagination.Calculate(pageSize, null, skipCount);
        }
    }
}
