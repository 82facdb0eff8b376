/*
 * Filter parameter object that carries a list of filter items, created empty so callers can add
 * filters without a null check.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.V2.Repositories;

namespace CALVONO.Common.Data.Command.Patterns.V2.Repositories
{
    public class CmdFilterParam : CmdBaseParam, IFilterParam
    {
        public IList<IFilterItem> Filters { get; set; }

        public CmdFilterParam()
            : base()
        {
            Filters = new List<IFilterItem>();
        }
    }
}
