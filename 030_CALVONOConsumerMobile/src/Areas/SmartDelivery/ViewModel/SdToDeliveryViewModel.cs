/*
 * Maps delivery groups and their orders from service responses into view models.
 * SdToDeliveryGroupViewModel.ConvertFrom converts a group and, through
 * SdToDeliveryItemViewModel.ConvertFromList, each of its items. Each item gets a status label and
 * a CSS class from its dispatch and delivery timestamps. Each group gets an order count and a
 * label for who created it. The group type overrides Equals and GetHashCode over its fields, and
 * the items list is compared by reference.
 */
using Consumer.Resources.Mobile.SmartDelivery.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel
{
    public class SdToDeliveryItemViewModel
    {
        public int orderId { get; set; }
        public int? sequence { get; set; }
        public string orderDeliveryAddress { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
        public DateTime orderCreatedDateTime { get; set; }
        public DateTime? orderDispatchDateTime { get; set; }
        public DateTime? orderDispatchLimitDateTime { get; set; }
        public DateTime? orderDeliveryDateTime { get; set; }
        public DateTime? orderDeliveryLimitDateTime { get; set; }
        /// <summary>
        /// Checks delivery before dispatch, so an order with both timestamps reads "Entregue". With
        /// only dispatch set it reads "Em rota", and with neither it reads "Pendente". The creation
        /// and limit times play no part.
        /// </summary>
        public string orderDeliveryStatus
        {
            get
            {
                if (orderDeliveryDateTime != null)
                    return "Entregue";
                if (orderDispatchDateTime != null)
                    return "Em rota";
                return "Pendente";
            }
        }
        /// <summary>
        /// Follows orderDeliveryStatus branch for branch, so the label and its CSS class always
        /// match.
        /// </summary>
        public string orderDeliveryStatusCss
        {
            get
            {
                if (orderDeliveryDateTime != null)
                    return "sd-textgreencolor";
                if (orderDispatchDateTime != null)
                    return "text-warning";
                return "text-white-50";
            }
        }
        /// <summary>
        /// Copies ten fields one to one. A null response throws.
        /// </summary>
        public static SdToDeliveryItemViewModel ConvertFrom(global::Consumer.Services.SmartDelivery.Models.SdGroupItemResponse response)
        {
            return new SdToDeliveryItemViewModel()
            {
                lat = response.lat,
                lng = response.lng,
                orderDeliveryAddress = response.orderDeliveryAddress,
                orderCreatedDateTime = response.orderCreatedDateTime,
                orderDeliveryDateTime = response.orderDeliveryDateTime,
                orderDeliveryLimitDateTime = response.orderDeliveryLimitDateTime,
                orderDispatchDateTime = response.orderDispatchDateTime,
                orderDispatchLimitDateTime = response.orderDispatchLimitDateTime,
                orderId = response.orderId,
                sequence = response.sequence
            };
        }
        /// <summary>
        /// Keeps input order. A null sequence throws, and an empty one gives an empty list.
        /// </summary>
        public static List<SdToDeliveryItemViewModel> ConvertFromList(IEnumerable<global::Consumer.Services.SmartDelivery.Models.SdGroupItemResponse> items)
        {
            var lista = new List<SdToDeliveryItemViewModel>();
            foreach (var response in items)
            {
                lista.Add(ConvertFrom(response));
            }
            return lista;
        }
    }

    public class SdToDeliveryGroupViewModel
    {
        public int groupId { get; set; }
        public DateTime groupCreatedAt { get; set; }
        public string groupCreatedBy { get; set; }
        public string groupDeliveryManName { get; set; }
        public string groupDeliveryManPhone { get; set; }
        public List<SdToDeliveryItemViewModel> items { get; set; }
        public int groupQuantityOfOrders
        {
            get
            {
                // A null items list counts as 0 orders instead of throwing.
                return items?.Count ?? 0;
            }
        }
        public string groupCreatedByFormatted
        {
            get
            {
                // A null creator shows as "(Automático)". ConvertFrom never sets groupCreatedBy,
                // so groups built there show this label unless the property is assigned later.
                return groupCreatedBy ?? "(Automático)";
            }
        }

        /// <summary>
        /// Returns GetHashCode, which depends on settable fields and on which list instance items
        /// holds. Changing a field or replacing the list changes the value.
        /// </summary>
        public int hash
        {
            get
            {
                return this.GetHashCode();
            }
        }
        /// <summary>
        /// Sets only groupId, the delivery man's name and phone, and items. groupCreatedAt stays
        /// DateTime.MinValue and groupCreatedBy stays null. A null name becomes "Entregador N/D",
        /// and a null response.items throws inside the item ConvertFromList.
        /// </summary>
        public static SdToDeliveryGroupViewModel ConvertFrom(global::Consumer.Services.SmartDelivery.Models.SdGroupResponse response)
        {
            return new SdToDeliveryGroupViewModel()
            {
                groupId = response.groupId,
                groupDeliveryManName = response.groupDeliveryManName ?? "Entregador N/D",
                groupDeliveryManPhone = response.groupDeliveryManPhone,
                items = SdToDeliveryItemViewModel.ConvertFromList(response.items),
            };
        }
        public static List<SdToDeliveryGroupViewModel> ConvertFromList(IEnumerable<global::Consumer.Services.SmartDelivery.Models.SdGroupResponse> pedidos)
        {
            var lista = new List<SdToDeliveryGroupViewModel>();
            foreach (var pedido in pedidos)
            {
                lista.Add(ConvertFrom(pedido));
            }
            return lista;
        }

        /// <summary>
        /// EqualityComparer&lt;List&lt;T&gt;&gt;.Default uses List's reference equality. Two groups
        /// are equal only if they share the same items instance or both have null, so separate
        /// lists with equal content compare unequal. The two derived properties come from fields
        /// already compared and add no further condition.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SdToDeliveryGroupViewModel model &&
                   groupId == model.groupId &&
                   groupCreatedAt == model.groupCreatedAt &&
                   groupCreatedBy == model.groupCreatedBy &&
                   groupDeliveryManName == model.groupDeliveryManName &&
                   groupDeliveryManPhone == model.groupDeliveryManPhone &&
            EqualityComparer<List<SdToDeliveryItemViewModel>>.Default.Equals(items, model.items) &&
                   groupQuantityOfOrders == model.groupQuantityOfOrders &&
                   groupCreatedByFormatted == model.groupCreatedByFormatted;
        }

        public override int GetHashCode()
        {
            // Uses the same seed-and-multiply scheme as SdToProduceViewModel, over the fields
            // Equals compares. The list adds its reference-based hash and null strings add 0, so
            // Equals and GetHashCode agree.
            int hashCode = -611392811;
            hashCode = hashCode * -1521134295 + groupId.GetHashCode();
            hashCode = hashCode * -1521134295 + groupCreatedAt.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(groupCreatedBy);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(groupDeliveryManName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(groupDeliveryManPhone);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<SdToDeliveryItemViewModel>>.Default.GetHashCode(items);
            hashCode = hashCode * -1521134295 + groupQuantityOfOrders.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(groupCreatedByFormatted);
            return hashCode;
        }
    }
}
