/*
 * Data-transfer shapes for the iFood catalog API: categories, items, products, option groups and
 * options, prices, shifts, paging, errors and the per-field patch requests. They carry no logic;
 * nesting mirrors the payloads, so GetCategoryDto holds GetItemDto, which holds GetOptionGroupDto,
 * which holds GetOptionDto, while write shapes such as PostProductDto and PutProductDto stay flat.
 * Ids are mostly strings, but PostProductDto.Id and both OptionIds lists are Guid, and prices are
 * double in PriceDto but int in PriceByCatalogDto and ScalePriceDto, so moving a value between
 * them needs a conversion.
 */
using System;
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    /// <summary>
    /// Post shape of a category: the fields a patch sends plus Id, Template and an
    /// ErrorResponseDto.
    /// </summary>
    public class PostCategoryDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public string Status { get; set; }
        public int Index { get; set; }
        public ErrorResponseDto Error { get; set; }
        public string Template { get; set; }
    }

    /// <summary>
    /// Patch shape carries only the editable fields, with no Id, Error or Template.
    /// </summary>
    public class PatchCategoryDto
    {
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public string Status { get; set; }
        public int Index { get; set; }
    }

    /// <summary>
    /// An item ties a category to a product through CategoryId and ProductId and carries its own
    /// price, availability shifts, tags and context modifiers.
    /// </summary>
    public class ItemDto
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string CategoryId { get; set; }
        public string Status { get; set; }
        public PriceDto Price { get; set; }
        public string ExternalCode { get; set; }
        public int Index { get; set; }
        public string ProductId { get; set; }
        public string Serving { get; set; }
        public List<ShiftDto> Shifts { get; set; }
        public List<string> Tags { get; set; }
        public List<ContextModifierDto> ContextModifiers { get; set; }
    }

    /// <summary>
    /// Quantity is decimal, unlike WeightDto.Quantity, an int; option groups nest under the product
    /// here.
    /// </summary>
    public class ProductDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }
        public string ImagePath { get; set; }
        public string Ean { get; set; }
        public string Serving { get; set; }
        public List<string> DietaryRestrictions { get; set; }
        public decimal Quantity { get; set; }
        public List<OptionGroupDto> OptionGroups { get; set; }
    }

    /// <summary>
    /// A group may list its options twice over, as OptionIds of Guid and as full OptionDto entries;
    /// neither is checked against the other here.
    /// </summary>
    public class OptionGroupDto
    {
        public string Id { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string ExternalCode { get; set; }
        public int Sequence { get; set; }
        public int Index { get; set; }
        public string OptionGroupType { get; set; }
        public List<Guid> OptionIds { get; set; }
        public List<OptionDto> Options { get; set; }
    }

    /// <summary>
    /// Fractions here is a list of int, whereas GetOptionDto.Fractions is a list of string.
    /// </summary>
    public class OptionDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public int Index { get; set; }
        public PriceDto Price { get; set; }
        /// <summary>
        /// ParentOptionId links this option to another option by string id.
        /// </summary>
        public string ParentOptionId { get; set; }
        public string ProductId { get; set; }
        public List<int> Fractions { get; set; }
        public string ExternalCode { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        public int Sequence { get; set; }
        public List<ContextModifierDto> ContextModifiers { get; set; }
    }

    /// <summary>
    /// Value and OriginalValue are double; ScalePrices adds int prices per MinQuantity.
    /// </summary>
    public class PriceDto
    {
        public double Value { get; set; }
        public double OriginalValue { get; set; }
        public List<ScalePriceDto> ScalePrices { get; set; }
    }

    public class ScalePriceDto
    {
        public int MinQuantity { get; set; }
        public int Price { get; set; }
    }

    /// <summary>
    /// A shift is a start and end time as strings plus one Boolean flag for each of the seven
    /// weekdays.
    /// </summary>
    public class ShiftDto
    {
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
    }

    /// <summary>
    /// Unlike ProductDto, the post shape has a Guid Id, a WeightDto and MultipleImages, and no
    /// option groups or quantity.
    /// </summary>
    public class PostProductDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }
        public string ExternalCode { get; set; }
        public string ImagePath { get; set; }
        public string Serving { get; set; }
        public List<string> DietaryRestrictions { get; set; }
        public string Ean { get; set; }
        public WeightDto Weight { get; set; }
        public List<string> MultipleImages { get; set; }
        public ErrorResponseDto Error { get; set; }
    }

    /// <summary>
    /// Put shape repeats the post fields without Id and Error.
    /// </summary>
    public class PutProductDto
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }
        public string ExternalCode { get; set; }
        public string ImagePath { get; set; }
        public string Serving { get; set; }
        public List<string> DietaryRestrictions { get; set; }
        public string Ean { get; set; }
        public WeightDto Weight { get; set; }
        public List<string> MultipleImages { get; set; }
    }

    public class WeightDto
    {
        public int Quantity { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>
    /// Read shape of a category with its items nested.
    /// </summary>
    public class GetCategoryDto
    {
        public string Id { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public string Status { get; set; }
        public List<GetItemDto> Items { get; set; }
        public string Template { get; set; }
        public ErrorResponseDto Error { get; set; }
    }

    /// <summary>
    /// Paging envelope holding page number, count and limit next to a list of PostProductDto.
    /// </summary>
    public class ProductListDto
    {
        public int Page { get; set; }
        public int Count { get; set; }
        public int Limit { get; set; }
        public List<PostProductDto> ProductList { get; set; }
    }

    /// <summary>
    /// Error body with a code, message and request id, plus field-level details in
    /// ErrorResponseDetailsDto.
    /// </summary>
    public class ErrorResponseDto
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string RequestId { get; set; }
        public List<ErrorResponseDetailsDto> Details { get; set; }
    }

    public class ErrorResponseDetailsDto
    {
        public string Code { get; set; }
        public string Field { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Read shape of an item that carries product fields such as Name, Description and Ean itself;
    /// HasOptionGroups is a separate flag beside the OptionGroups list.
    /// </summary>
    public class GetItemDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ExternalCode { get; set; }
        public string Status { get; set; }
        public int Sequence { get; set; }
        public int Index { get; set; }
        public string ProductId { get; set; }
        public PriceDto Price { get; set; }
        public string ImagePath { get; set; }
        public List<ShiftDto> Shifts { get; set; }
        public string Serving { get; set; }
        public List<string> DietaryRestrictions { get; set; }
        public List<GetOptionGroupDto> OptionGroups { get; set; }
        public bool HasOptionGroups { get; set; }
        public List<ContextModifierDto> ContextModifiers { get; set; }
        public string Ean { get; set; }
        public SellingOptionDto SellingOption { get; set; }
    }

    /// <summary>
    /// Read-side option group with the same fields as OptionGroupDto, but options typed
    /// GetOptionDto.
    /// </summary>
    public class GetOptionGroupDto
    {
        public string Id { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string ExternalCode { get; set; }
        public int Sequence { get; set; }
        public int Index { get; set; }
        public string OptionGroupType { get; set; }
        public List<Guid> OptionIds { get; set; }
        public List<GetOptionDto> Options { get; set; }
    }

    public class GetOptionDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ProductId { get; set; }
        public string Status { get; set; }
        public int Sequence { get; set; }
        public int Index { get; set; }
        public PriceDto Price { get; set; }
        public string ExternalCode { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        public List<string> Fractions { get; set; }
        public List<ContextModifierDto> ContextModifiers { get; set; }
    }

    /// <summary>
    /// Holds Minimum, Incremental and AverageUnit as int and the available units as strings.
    /// </summary>
    public class SellingOptionDto
    {
        public int Minimum { get; set; }
        public int Incremental { get; set; }
        public List<string> AvailableUnits { get; set; }
        public int AverageUnit { get; set; }
    }

    /// <summary>
    /// The patch shapes below pair one item or option id with a global value and a per-catalog
    /// list; option patches also carry ParentCustomizationOptionId.
    /// </summary>
    public class PatchItemExternalCodeDto
    {
        public string ItemId { get; set; }
        public string ExternalCode { get; set; }
        public List<ExternalCodeByCatalog> ExternalCodeByCatalog { get; set; }
    }

    public class PatchOptionExternalCodeDto
    {
        public string OptionId { get; set; }
        public string ExternalCode { get; set; }
        public List<ExternalCodeByCatalog> ExternalCodeByCatalog { get; set; }
        public string ParentCustomizationOptionId { get; set; }
    }

    public class PatchItemPriceDto
    {
        public string ItemId { get; set; }
        public PriceDto Price { get; set; }
        public List<PriceByCatalogDto> PriceByCatalog { get; set; }
    }

    public class PatchItemStatusDto
    {
        public string ItemId { get; set; }
        public string Status { get; set; }
        public List<StatusByCatalogDto> StatusByCatalog { get; set; }
    }

    /// <summary>
    /// ParentCustomizationOptionId sits beside the option id, as in PatchOptionExternalCodeDto.
    /// </summary>
    public class PatchOptionPriceDto
    {
        public string OptionId { get; set; }
        public PriceDto Price { get; set; }
        public string ParentCustomizationOptionId { get; set; }
        public List<PriceByCatalogDto> PriceByCatalog { get; set; }
    }

    public class PatchOptionStatusDto
    {
        public string OptionId { get; set; }
        public string Status { get; set; }
        public string ParentCustomizationOptionId { get; set; }
        public List<StatusByCatalogDto> StatusByCatalog { get; set; }
    }

    /// <summary>
    /// Per-catalog price with int Value and OriginalValue, keyed by CatalogContext, unlike the
    /// double values of PriceDto.
    /// </summary>
    public class PriceByCatalogDto
    {
        public int Value { get; set; }
        public int OriginalValue { get; set; }
        public string CatalogContext { get; set; }
    }

    /// <summary>
    /// Per-catalog status keyed by CatalogContext.
    /// </summary>
    public class StatusByCatalogDto
    {
        public string Status { get; set; }
        public string CatalogContext { get; set; }
    }

    /// <summary>
    /// Price and status requests name a product and add a Resources list of strings.
    /// </summary>
    public class ProductPriceRequest
    {
        public string ProductId { get; set; }
        public PriceDto Price { get; set; }
        public List<string> Resources { get; set; }
    }

    public class ProductStatusRequest
    {
        public string ProductId { get; set; }
        public string Status { get; set; }
        public List<string> Resources { get; set; }
    }

    /// <summary>
    /// Single-field body whose property name is lowercase, so a serializer that keeps property
    /// names as written emits imagePath.
    /// </summary>
    public class PostImageUploadDto
    {
        public string imagePath { get; set; }
    }
}
