/*
 * Paging parameters: PageNumber starts at 1 and PageSize defaults to 10. The setter caps larger
 * sizes at 50, so 80 becomes 50, but passes zero or negatives unchanged.
 */
namespace CALVONO.Common.Data.Patterns
{
    /// <summary>
    /// Parametros de pagina?
    /// </summary>
    public class PageParam
    {
        private const int maxPageSize = 50;

        public int PageNumber { get; set; } = 1;

        public int PageSize
        {
            get { return _pageSize; }
            set

            {
                _pageSize = (value > maxPageSize) ? maxPageSize : value;
            }
        }
        private int _pageSize = 10;
    }
}
