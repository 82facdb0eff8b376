/*
 * One sort item made of a column and a direction. Every constructor chains to the parameterless
 * one, so Order is Asc unless a direction is given.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.V2.Repositories;

namespace CALVONO.Common.Data.Command.Patterns.V2.Repositories
{
    public class CmdSortOption
    {
        public ITableColumn Column { get; set; }
        public SortDirections Order { get; set; }

        public CmdSortOption()
        {
            Order = SortDirections.Asc;
        }

        public CmdSortOption(ITableColumn column) : this()
        {
            Column = column;
        }

        public CmdSortOption(ITableColumn column, SortDirections order) : this(column)
        {
            Order = order;
        }
    }
}
