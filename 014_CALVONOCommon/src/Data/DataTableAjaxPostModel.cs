/*
 * Plain data holders for a grid's AJAX post: a draw counter, a paging window (start, length),
 * per-column settings, one global search and a list of sort instructions. They carry values only
 * and do no processing.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace CALVONO.Common.Data
{
    public class DataTableAjaxPostModel
    {
        // properties are not capital due to json mapping
        public int draw { get; set; }
        public int start { get; set; }
        public int length { get; set; }

        public List<Column> columns { get; set; }

        public Search search { get; set; }

        public List<Order> order { get; set; }

    }

    public class Column
    {
        public string data { get; set; }
        public string name { get; set; }
        public bool searchable { get; set; }
        public bool orderable { get; set; }
        public Search search { get; set; }
    }

    public class Search
    {
        public string value { get; set; }
        public string regex { get; set; }
    }

    public class Order
    {
        /// <summary>
        /// Index into the request's columns list, not a column name.
        /// </summary>
        public int column { get; set; }
        public string dir { get; set; }
    }
}
