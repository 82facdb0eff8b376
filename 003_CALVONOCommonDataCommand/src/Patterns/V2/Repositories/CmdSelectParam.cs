/*
 * Adds paging and sort options to the filter parameters; Skip and Take stay null unless set, and
 * Orders starts empty.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories;

namespace CALVONO.Common.Data.Command.Patterns.V2.Repositories
{
    public class CmdSelectParam : CmdFilterParam, ISelectParam
    {
        public int? Skip { get; set; }
        public int? Take { get; set; }
        public IList<CmdSortOption> Orders { get; set; }

        public CmdSelectParam()
            : base()
        {
            Orders = new List<CmdSortOption>();
        }
    }
}
