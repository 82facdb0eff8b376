/*
 * Registers two-way AutoMapper mappings between response types and domain models for merchant
 * interruptions, opening hours and shifts.
 */
using AutoMapper;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Ifood.Models.Response;

namespace DeliveryIntegration.Service.Ifood.Models.Mappings
{
    public class MerchantMap : Profile
    {
        public MerchantMap()
        {
            // ReverseMap also adds the model-to-response direction, and with no member settings,
            // properties pair up by AutoMapper's name conventions.
            CreateMap<MerchantInterruptionResponse, MerchantInterruptionModel>()
                .ReverseMap();

            CreateMap<GetOpeningHours, GetOpeningHoursModel>()
                .ReverseMap();

            CreateMap<PutOpeningHours, PutOpeningHoursModel>()
                .ReverseMap();

            CreateMap<ShiftMerchant, ShiftMerchantModel>()
                .ReverseMap();
        }
    }
}
