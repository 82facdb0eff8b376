/*
 * Reports publishing results as error counts per entity kind, plus a list of merchant items.
 */
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog
{
    public class PublishResponse : Response
    {
        public List<PublishMerchantItemViewModel> MerchantItemsError { get; set; }

        public int MerchantCategoriesErrorCount { get; set; }

        public int MerchantSizeTypesErrorCount { get; set; }

        public int MerchantSizesErrorCount { get; set; }

        public int MerchantItemsErrorCount { get; set; }

        public int MerchantItemGroupsErrorCount { get; set; }

        public int MerchantItemOptionsGroupErrorCount { get; set; }
    }

    /// <summary>
    /// Extends MerchantItem with an ErrorType string, so each entry in MerchantItemsError keeps all
    /// item fields. It inherits ItemGroups as an empty list.
    /// </summary>
    public class PublishMerchantItemViewModel : MerchantItem
    {
        public string ErrorType { get; set; }
    }
}
