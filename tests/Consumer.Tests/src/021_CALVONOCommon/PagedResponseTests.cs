/*
 * Checks GetPagedResponse on in-memory rows: it sorts by the named column, then cuts the page,
 * while ItemsCount still counts every row.
 */
using CALVONO.Common.Data;
using CALVONO.Common.Extensions;
using System.Linq;
using Xunit;

namespace Consumer.Tests.CALVONOCommonEF
{
    public class PagedResponseTests
    {
        public class Pedido
        {
            public int Numero { get; set; }
        }

        [Fact]
        public void PageIsCutFromTheSortedRowsAndCountsEveryRow()
        {
            var pedidos = new[] { 3, 1, 5, 2, 4 }.Select(n => new Pedido { Numero = n }).AsQueryable();

            // Descending gives 5,4,3,2,1; with pages of 2, page 2 is 3,2.
            var desc = pedidos.GetPagedResponse(new SortOption<Pedido> { ColumnName = "Numero", SortDirection = SortDirections.Desc }, Pagination.GetPaginationByCurrentPage(2, 2));
            // Ascending gives 1 to 5; these arguments leave only the last row, 5.
            var asc = pedidos.GetPagedResponse(new SortOption<Pedido> { ColumnName = "Numero" }, Pagination.GetPaginationBySkipCount(2, 4));

            Assert.Equal(new[] { 3, 2 }, desc.Model.Select(p => p.Numero).ToArray());
            Assert.Equal((5, 2), (desc.ItemsCount, desc.PageSize));
            Assert.Equal(new[] { 5 }, asc.Model.Select(p => p.Numero).ToArray());
        }

        [Fact]
        public void WithoutPaginationEveryRowIsOnOnePage()
        {
            // With no sort and no pagination all three rows form one page.
            var todos = new[] { 1, 2, 3 }.Select(n => new Pedido { Numero = n }).AsQueryable().GetPagedResponse(null, null);

            Assert.Equal((3, 1), (todos.Model.Count(), todos.PageCount));
        }
    }
}
