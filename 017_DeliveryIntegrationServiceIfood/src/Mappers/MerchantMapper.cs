/*
 * Converts merchant data in both directions between the service's response and request types and
 * the domain models, using extension methods named ToModel and ToDto. Each method returns null for
 * a null source and otherwise builds a new object, copying the fields unchanged. The opening-hours
 * methods call the shift mappers on every list element, so a converted shift list holds new
 * objects and is never the source list itself.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Ifood.Models.Response;
using System.Linq;

namespace DeliveryIntegration.Service.Ifood.Mappers
{
    /// <summary>
    /// Static so that its methods work as extension methods, for example response.ToModel() or
    /// model.ToDto(), on objects from either side.
    /// </summary>
    public static class MerchantMapper
    {
        /// <summary>
        /// The id, description, start and end values are copied with no conversion, so calling
        /// ToDto on the result gives back the same four values.
        /// </summary>
        public static MerchantInterruptionModel ToModel(this MerchantInterruptionResponse src)
        {
            if (src == null)
                return null;

            return new MerchantInterruptionModel
            {
                id = src.id,
                description = src.description,
                start = src.start,
                end = src.end
            };
        }

        public static MerchantInterruptionResponse ToDto(this MerchantInterruptionModel src)
        {
            if (src == null)
                return null;

            return new MerchantInterruptionResponse
            {
                id = src.id,
                description = src.description,
                start = src.start,
                end = src.end
            };
        }

        /// <summary>
        /// All seven fields are copied as-is, so a shift passed through ToModel and then ToDto
        /// comes back with equal values.
        /// </summary>
        public static ShiftMerchantModel ToModel(this ShiftMerchant src)
        {
            if (src == null)
                return null;

            return new ShiftMerchantModel
            {
                Id = src.Id,
                StoreId = src.StoreId,
                DayOfWeek = src.DayOfWeek,
                Start = src.Start,
                Duration = src.Duration,
                Enabled = src.Enabled,
                CreatedAt = src.CreatedAt
            };
        }

        public static ShiftMerchant ToDto(this ShiftMerchantModel src)
        {
            if (src == null)
                return null;

            return new ShiftMerchant
            {
                Id = src.Id,
                StoreId = src.StoreId,
                DayOfWeek = src.DayOfWeek,
                Start = src.Start,
                Duration = src.Duration,
                Enabled = src.Enabled,
                CreatedAt = src.CreatedAt
            };
        }

        public static GetOpeningHoursModel ToModel(this GetOpeningHours src)
        {
            if (src == null)
                return null;

            return new GetOpeningHoursModel
            {
                Shifts = src.Shifts?.Select(s => s.ToModel()).ToList()
            };
        }

        public static GetOpeningHours ToDto(this GetOpeningHoursModel src)
        {
            if (src == null)
                return null;

            return new GetOpeningHours
            {
                Shifts = src.Shifts?.Select(s => s.ToDto()).ToList()
            };
        }

        public static PutOpeningHoursModel ToModel(this PutOpeningHours src)
        {
            if (src == null)
                return null;

            return new PutOpeningHoursModel
            {
                StoreId = src.StoreId,
                Shifts = src.Shifts?.Select(s => s.ToModel()).ToList()
            };
        }

        public static PutOpeningHours ToDto(this PutOpeningHoursModel src)
        {
            if (src == null)
                return null;

            return new PutOpeningHours
            {
                StoreId = src.StoreId,
                Shifts = src.Shifts?.Select(s => s.ToDto()).ToList()
            };
        }
    }
}
