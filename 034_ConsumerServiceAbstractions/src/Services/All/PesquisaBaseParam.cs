/*
 * Search parameter that holds optional Skip and Take paging values; either one may be null.
 */
using System;
using Consumer.Abstractions.Data.V2;

namespace Consumer.ServiceAbstractions.Services.All
{
	[Serializable]
	public class PesquisaBaseParam: IPaginationOptions
	{
        public int? Skip { get; set; }
        public int? Take { get; set; }
	}		
}
