/*
 * View model for a delivery group in production. ConvertFrom copies the fields of an
 * SdGroupResponse and converts its items with SdInProductionItemViewModel.ConvertFromList.
 * ConvertFromList does the same for each response in a list and keeps their order. The order count
 * and the creator text are computed from the stored fields each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Consumer.Services.SmartDelivery.Models;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel
{
    public class SdInProductionGroupViewModel
    {
        public Int32 groupId { get; set; }
        public DateTime groupCreatedAt { get; set; }

        public String groupCreatedBy { get; set; }

        public String groupDeliveryManName { get; set; }
        public String groupDeliveryManPhone { get; set; }

        /// <summary>
        /// Derived from items, so it reads 0 when items is null and follows later changes to the
        /// list.
        /// </summary>
        public int groupQuantityOfOrders => this.items?.Count ?? 0;
        
        public String groupCreatedByFormatted
        {
            get
            {
                // A null creator yields "pelo sistema"; otherwise a creator X gives "por X".
                if (this.groupCreatedBy != null)
                {
                    return "por " + this.groupCreatedBy;
                }
                else
                {
                    return "pelo sistema";
                }
            }
        }

        public List<SdInProductionItemViewModel> items { get; set; }



        public static SdInProductionGroupViewModel ConvertFrom(SdGroupResponse response)
        {
            return new SdInProductionGroupViewModel()
            {
                groupId = response.groupId,
                groupCreatedAt = response.groupCreatedAt,
                groupCreatedBy = response.groupCreatedBy,
                groupDeliveryManName = response.groupDeliveryManName,
                groupDeliveryManPhone = response.groupDeliveryManPhone,
                items = SdInProductionItemViewModel.ConvertFromList(response.items)
            };
        }

        public static List<SdInProductionGroupViewModel> ConvertFromList(IEnumerable<SdGroupResponse> items)
        {
            // An empty input gives an empty list; every response becomes one view model, in the
            // same order.
            List<SdInProductionGroupViewModel> newItems = new List<SdInProductionGroupViewModel>();
            foreach(SdGroupResponse item in items)
            {
                newItems.Add(SdInProductionGroupViewModel.ConvertFrom(item));
            }
            return newItems;
        }
    }
}
