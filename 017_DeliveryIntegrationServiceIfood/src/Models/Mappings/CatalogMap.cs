/*
 * Registers two-way AutoMapper maps between the catalog domain models and the service's DTOs,
 * covering categories, items, products, option groups, prices, shifts, batch operations, error
 * responses and external-code patches. Each CreateMap call with ReverseMap adds both directions,
 * so either side can be the source. Members are matched by AutoMapper's name conventions, since no
 * map here configures individual members.
 */
using AutoMapper;
using DeliveryIntegration.Domain.Models.Catalogo;
using DeliveryIntegration.Service.Ifood.Models.Catalog;
using DeliveryIntegration.Service.Ifood.Models.Response;
using System.Text.Json.Serialization;
using DeliveryIntegration.Domain.Models.Catalogo.Category;
using DeliveryIntegration.Domain.Models.Responses;
using System.Text.Json;
using DeliveryIntegration.Domain.Models.Catalogo.Item;
using Consumer.Utils.Extensions;
using DeliveryIntegration.Service.Ifood.Models;

namespace DeliveryIntegration.Service.Ifood.Models.Mappings
{
    /// <summary>
    /// Deriving from Profile lets a mapper configuration that includes this profile pick up every
    /// map registered in its constructor.
    /// </summary>
    public class CatalogMap : Profile
    {
        /*
        Model to DTO
        Dto to Model
        */
        public CatalogMap()
        {
            CreateMap<GetCatalogModel, GetCatalogDto>().ReverseMap();
            CreateMap<PostCategoryModel, PostCategoryDto>().ReverseMap();
            CreateMap<PatchCategoryModel, PatchCategoryDto>().ReverseMap();
            CreateMap<FullItemModel, FullItemDto>().ReverseMap();

            CreateMap<ItemDto, ItemModel>().ReverseMap();
            CreateMap<ProductDto, ProductModel>().ReverseMap();

            CreateMap<OptionGroupDto, OptionGroupModel>().ReverseMap();
            CreateMap<OptionDto, OptionModel>().ReverseMap();
            CreateMap<PriceDto, PriceModel>().ReverseMap();
            CreateMap<ScalePriceDto, ScalePriceModel>().ReverseMap();

            CreateMap<ShiftDto, ShiftModel>().ReverseMap();
            CreateMap<ContextModifierDto, ContextModifierModel>().ReverseMap();

            CreateMap<PostProductDto, PostProductModel>().ReverseMap();
            // This map links two domain models rather than a DTO and a model, so a ProductModel
            // can be reshaped into the post request model.
            CreateMap<ProductModel, PostProductModel>().ReverseMap();

            CreateMap<WeightDto, WeightModel>().ReverseMap();
            CreateMap<GetCategoryDto, GetCategoryModel>().ReverseMap();
            CreateMap<ProductListDto, ProductListModel>().ReverseMap();

            CreateMap<ErrorResponseDto, ErrorResponseModel>().ReverseMap();
            CreateMap<ErrorResponseDetailsDto, ErrorResponseDetailsModel>().ReverseMap();

            CreateMap<GetItemDto, GetItemModel>().ReverseMap();
            CreateMap<GetOptionGroupDto, GetOptionGroupModel>().ReverseMap();
            CreateMap<GetOptionDto, GetOptionModel>().ReverseMap();
            CreateMap<SellingOptionDto, SellingOptionModel>().ReverseMap();

            // PutProductDto also targets PostProductModel, so put and post requests share one
            // domain model.
            CreateMap<PutProductDto, PostProductModel>().ReverseMap();
            CreateMap<ShiftDto, ShiftModel>().ReverseMap();

            // GetOptionGroupDto and GetOptionDto each map to two model types; the destination type
            // requested by the caller decides which map applies.
            CreateMap<GetOptionGroupDto, OptionGroupModel>().ReverseMap();
            CreateMap<GetOptionDto, OptionModel>().ReverseMap();
            CreateMap<BatchFollowUpDto, BatchFollowUpModel>().ReverseMap();
            CreateMap<GetBatchOperationDto, GetBatchOperationModel>().ReverseMap();

            CreateMap<GetCategoryItemsDto, GetCategoryItemsModel>().ReverseMap();
            CreateMap<PatchItemExternalCodeDto, PatchItemExternalCodeModel>().ReverseMap();
            CreateMap<PatchOptionExternalCodeDto, PatchOptionExternalCodeModel>().ReverseMap();
        }
    }
}
