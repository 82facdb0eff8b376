/*
 * Converts catalog data between transport DTOs and domain models, in both directions, as static
 * extension methods. Composite mappers call the smaller ones. A full item maps its item, products,
 * option groups and options, and those in turn map prices, scale prices, shifts and context
 * modifiers. Every mapper returns null for null input, and nested objects and lists go through
 * null-conditional calls, so a missing branch stays null instead of throwing. String ids from DTOs
 * are parsed into Guids on the way in, falling back to Guid.Empty, and turned back into strings
 * with ToString on the way out. The class keeps no state, so the calls have no required order.
 */
using DeliveryIntegration.Domain.Models.Catalogo;
using DeliveryIntegration.Domain.Models.Catalogo.Category;
using DeliveryIntegration.Domain.Models.Catalogo.Item;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Service.Ifood.Models.Catalog;
using DeliveryIntegration.Service.Ifood.Models.Response;
using System;
using System.Linq;

namespace DeliveryIntegration.Service.Ifood.Mappers
{
    /// <summary>
    /// Many methods share the name ToModel or ToDto and are told apart only by the static type of
    /// the receiver, so a call on a variable typed as a base class or object will not pick these
    /// overloads.
    /// </summary>
    public static class CatalogMapper
    {
        /// <summary>
        /// One-way flat copy of the catalog summary; no mapper back to GetCatalogDto is defined
        /// here.
        /// </summary>
        public static GetCatalogModel ToModel(this GetCatalogDto dto)
        {
            if (dto == null)
                return null;

            return new GetCatalogModel
            {
                CatalogId = dto.CatalogId,
                Status = dto.Status,
                Context = dto.Context,
                ModifiedAt = dto.ModifiedAt,
                GroupId = dto.GroupId
            };
        }
        /// <summary>
        /// Copies the category fields and converts any attached API error through the
        /// ErrorResponseDto overload, so a failed create still reaches the caller as a model
        /// carrying Error.
        /// </summary>
        public static PostCategoryModel? ToModel(this PostCategoryDto? dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new PostCategoryModel
            {
                Id = dto.Id,
                Name = dto.Name,
                ExternalCode = dto.ExternalCode,
                Status = dto.Status,
                Index = dto.Index,
                Error = dto.Error?.ToModel(),
                Template = dto.Template
            };
        }

        /// <summary>
        /// Mirror of the DTO-to-model mapper above; a null Error stays null.
        /// </summary>
        public static PostCategoryDto? ToDto(this PostCategoryModel? model)
        {
            if (model == null)
            {
                return null;
            }

            return new PostCategoryDto
            {
                Id = model.Id,
                Name = model.Name,
                ExternalCode = model.ExternalCode,
                Status = model.Status,
                Index = model.Index,
                Error = model.Error?.ToDto(),
                Template = model.Template
            };
        }


        /// <summary>
        /// Maps only the four editable fields (Name, ExternalCode, Status, Index); Id and Error are
        /// not carried, so the target category has to be identified by the caller.
        /// </summary>
        public static PatchCategoryModel? ToModel(this PatchCategoryDto? dto)
        {
            if (dto == null)
                return null;

            return new PatchCategoryModel
            {
                Name = dto.Name,
                ExternalCode = dto.ExternalCode,
                Status = dto.Status,
                Index = dto.Index
            };
        }

        /// <summary>
        /// Reverse of the patch mapper above, with the same four fields and nothing else.
        /// </summary>
        public static PatchCategoryDto? ToDto(this PatchCategoryModel? model)
        {
            if (model == null)
                return null;

            return new PatchCategoryDto
            {
                Name = model.Name,
                ExternalCode = model.ExternalCode,
                Status = model.Status,
                Index = model.Index
            };
        }

        /// <summary>
        /// Builds the aggregate item view by mapping each part with its own mapper. Every list is
        /// mapped element by element, and a null element becomes a null entry in the result,
        /// because each element mapper returns null for null.
        /// </summary>
        public static FullItemModel? ToModel(this FullItemDto? dto)
        {
            if (dto == null)
                return null;

            return new FullItemModel
            {
                Item = dto.Item?.ToItemModel(),
                Products = dto.Products?.Select(p => p.ToProductModel()).ToList(),
                OptionGroups = dto.OptionGroups?.Select(og => og.ToModel()).ToList(),
                Options = dto.Options?.Select(o => o.ToModel()).ToList(),
                Error = dto.Error?.ToModel()
            };
        }

        /// <summary>
        /// Reverse aggregate mapping; products, option groups and options use the explicitly named
        /// ToProductDto, ToOptionGroupDto and ToOptionDto.
        /// </summary>
        public static FullItemDto? ToDto(this FullItemModel? model)
        {
            if (model == null)
                return null;

            return new FullItemDto
            {
                Item = model.Item?.ToDto(),
                Products = model.Products?.Select(p => p.ToProductDto()).ToList(),
                OptionGroups = model.OptionGroups?.Select(og => og.ToOptionGroupDto()).ToList(),
                Options = model.Options?.Select(o => o.ToOptionDto()).ToList(),
                Error = model.Error?.ToDto()
            };
        }


        /// <summary>
        /// Copies scalar fields directly and maps Price, Shifts and ContextModifiers with their own
        /// mappers. Id and ProductId are assigned as they are, with no Guid parsing, unlike the
        /// product and option mappers.
        /// </summary>
        public static ItemModel? ToItemModel(this ItemDto? dto)
        {
            if (dto == null)
                return null;

            return new ItemModel
            {
                Id = dto.Id,
                Type = dto.Type,
                CategoryId = dto.CategoryId,
                Status = dto.Status,
                Price = dto.Price?.ToModel(),
                ExternalCode = dto.ExternalCode,
                Index = dto.Index,
                ProductId = dto.ProductId,
                Serving = dto.Serving,
                Shifts = dto.Shifts?.Select(s => s.ToModel()).ToList(),
                Tags = dto.Tags,
                ContextModifiers = dto.ContextModifiers?.Select(cm => cm.ToModel()).ToList()
            };
        }

        /// <summary>
        /// Reverse of ToItemModel, with the same fields and the same null handling for nested
        /// parts.
        /// </summary>
        public static ItemDto? ToDto(this ItemModel? model)
        {
            if (model == null)
                return null;

            return new ItemDto
            {
                Id = model.Id,
                Type = model.Type,
                CategoryId = model.CategoryId,
                Status = model.Status,
                Price = model.Price?.ToDto(),
                ExternalCode = model.ExternalCode,
                Index = model.Index,
                ProductId = model.ProductId,
                Serving = model.Serving,
                Shifts = model.Shifts?.Select(s => s.ToDto()).ToList(),
                Tags = model.Tags,
                ContextModifiers = model.ContextModifiers?.Select(cm => cm.ToDto()).ToList()
            };
        }


        /// <summary>
        /// Like the option and option group mappers, turns the string Id into a Guid. Everything
        /// else is copied, and nested option groups go through the OptionGroupDto overload.
        /// </summary>
        public static ProductModel? ToProductModel(this ProductDto? dto)
        {
            if (dto == null)
                return null;

            return new ProductModel
            {
                Id = Guid.TryParse(dto.Id, out var guid) ? guid : Guid.Empty,
                Name = dto.Name,
                ExternalCode = dto.ExternalCode,
                Description = dto.Description,
                AdditionalInformation = dto.AdditionalInformation,
                ImagePath = dto.ImagePath,
                Ean = dto.Ean,
                Serving = dto.Serving,
                DietaryRestrictions = dto.DietaryRestrictions,
                Quantity = dto.Quantity,
                OptionGroups = dto.OptionGroups?.Select(og => og.ToModel()).ToList()
            };
        }

        /// <summary>
        /// Writes the Guid back with ToString, so an id that failed to parse earlier returns as the
        /// string form of Guid.Empty, not its original text.
        /// </summary>
        public static ProductDto? ToProductDto(this ProductModel? model)
        {
            if (model == null)
                return null;

            return new ProductDto
            {
                Id = model.Id.ToString(),
                Name = model.Name,
                ExternalCode = model.ExternalCode,
                Description = model.Description,
                AdditionalInformation = model.AdditionalInformation,
                ImagePath = model.ImagePath,
                Ean = model.Ean,
                Serving = model.Serving,
                DietaryRestrictions = model.DietaryRestrictions,
                Quantity = model.Quantity,
                OptionGroups = model.OptionGroups?.Select(og => og.ToOptionGroupDto()).ToList()
            };
        }


        /// <summary>
        /// Unlike most mappers, never leaves OptionIds or Options null: a missing list becomes an
        /// empty one, so callers can enumerate both without null checks.
        /// </summary>
        public static OptionGroupModel? ToModel(this OptionGroupDto? dto)
        {
            if (dto == null)
                return null;

            return new OptionGroupModel
            {
                Id = Guid.TryParse(dto.Id, out var guid) ? guid : Guid.Empty,
                Min = dto.Min,
                Max = dto.Max,
                Name = dto.Name,
                Status = dto.Status,
                ExternalCode = dto.ExternalCode,
                Sequence = dto.Sequence,
                Index = dto.Index,
                OptionGroupType = dto.OptionGroupType,
                OptionIds = dto.OptionIds ?? new System.Collections.Generic.List<System.Guid>(),
                Options = dto.Options?.Select(o => o.ToModel()).ToList() ?? new System.Collections.Generic.List<OptionModel>()
            };
        }

        /// <summary>
        /// Only OptionIds gets an empty-list default here; Options stays null when the model has
        /// none, so a DTO-to-model-to-DTO round trip can turn a null Options into an empty list.
        /// </summary>
        public static OptionGroupDto? ToOptionGroupDto(this OptionGroupModel? model)
        {
            if (model == null)
                return null;

            return new OptionGroupDto
            {
                Id = model.Id.ToString(),
                Min = model.Min,
                Max = model.Max,
                Name = model.Name,
                Status = model.Status,
                ExternalCode = model.ExternalCode,
                Sequence = model.Sequence,
                Index = model.Index,
                OptionGroupType = model.OptionGroupType,
                OptionIds = model.OptionIds ?? new System.Collections.Generic.List<System.Guid>(),
                Options = model.Options?.Select(o => o.ToOptionDto()).ToList()
            };
        }


        /// <summary>
        /// Parses both Id and ProductId into Guids with the Guid.Empty fallback, while
        /// ParentOptionId and Fractions are copied unchanged.
        /// </summary>
        public static OptionModel? ToModel(this OptionDto? dto)
        {
            if (dto == null)
                return null;

            return new OptionModel
            {
                Id = Guid.TryParse(dto.Id, out var guid) ? guid : Guid.Empty,
                Name = dto.Name,
                Status = dto.Status,
                Index = dto.Index,
                Price = dto.Price?.ToModel(),
                ParentOptionId = dto.ParentOptionId,
                ProductId = Guid.TryParse(dto.ProductId, out var pid) ? pid : Guid.Empty,
                Fractions = dto.Fractions,
                ExternalCode = dto.ExternalCode,
                Description = dto.Description,
                ImagePath = dto.ImagePath,
                Sequence = dto.Sequence,
                ContextModifiers = dto.ContextModifiers?.Select(cm => cm.ToModel()).ToList()
            };
        }

        /// <summary>
        /// Reverse of the option mapper; both Guids are turned back into strings, so Guid.Empty
        /// becomes its string form.
        /// </summary>
        public static OptionDto? ToOptionDto(this OptionModel? model)
        {
            if (model == null)
                return null;

            return new OptionDto
            {
                Id = model.Id.ToString(),
                Name = model.Name,
                Status = model.Status,
                Index = model.Index,
                Price = model.Price?.ToDto(),
                ParentOptionId = model.ParentOptionId,
                ProductId = model.ProductId.ToString(),
                Fractions = model.Fractions,
                ExternalCode = model.ExternalCode,
                Description = model.Description,
                ImagePath = model.ImagePath,
                Sequence = model.Sequence,
                ContextModifiers = model.ContextModifiers?.Select(cm => cm.ToDto()).ToList()
            };
        }


        /// <summary>
        /// Maps the price and its optional list of tiered scale prices.
        /// </summary>
        public static PriceModel? ToModel(this PriceDto? dto)
        {
            if (dto == null)
                return null;

            return new PriceModel
            {
                Value = dto.Value,
                OriginalValue = dto.OriginalValue,
                ScalePrices = dto.ScalePrices?.Select(sp => sp.ToModel()).ToList()
            };
        }

        /// <summary>
        /// Reverse of the price mapper; a null ScalePrices list stays null.
        /// </summary>
        public static PriceDto? ToDto(this PriceModel? model)
        {
            if (model == null)
                return null;

            return new PriceDto
            {
                Value = model.Value,
                OriginalValue = model.OriginalValue,
                ScalePrices = model.ScalePrices?.Select(sp => sp.ToDto()).ToList()
            };
        }


        /// <summary>
        /// Flat copy of one price tier: a minimum quantity and the price that applies from it.
        /// </summary>
        public static ScalePriceModel? ToModel(this ScalePriceDto? dto)
        {
            if (dto == null)
                return null;

            return new ScalePriceModel
            {
                MinQuantity = dto.MinQuantity,
                Price = dto.Price
            };
        }

        /// <summary>
        /// Reverse of the tier mapper with the same two fields.
        /// </summary>
        public static ScalePriceDto? ToDto(this ScalePriceModel? model)
        {
            if (model == null)
                return null;

            return new ScalePriceDto
            {
                MinQuantity = model.MinQuantity,
                Price = model.Price
            };
        } 


        /// <summary>
        /// Copies a time window and its seven weekday flags field by field, with no conversion.
        /// </summary>
        public static ShiftModel? ToModel(this ShiftDto? dto)
        {
            if (dto == null)
                return null;

            return new ShiftModel
            {
                StartTime = dto.StartTime,
                EndTime = dto.EndTime,
                Monday = dto.Monday,
                Tuesday = dto.Tuesday,
                Wednesday = dto.Wednesday,
                Thursday = dto.Thursday,
                Friday = dto.Friday,
                Saturday = dto.Saturday,
                Sunday = dto.Sunday
            };
        }

        /// <summary>
        /// Reverse of the shift mapper.
        /// </summary>
        public static ShiftDto? ToDto(this ShiftModel? model)
        {
            if (model == null)
                return null;

            return new ShiftDto
            {
                StartTime = model.StartTime,
                EndTime = model.EndTime,
                Monday = model.Monday,
                Tuesday = model.Tuesday,
                Wednesday = model.Wednesday,
                Thursday = model.Thursday,
                Friday = model.Friday,
                Saturday = model.Saturday,
                Sunday = model.Sunday
            };
        }


        /// <summary>
        /// Maps the per-context overrides; only Price needs its own mapper, and the rest are copied
        /// unchanged.
        /// </summary>
        public static ContextModifierModel? ToModel(this ContextModifierDto? dto)
        {
            if (dto == null)
                return null;

            return new ContextModifierModel
            {
                Price = dto.Price?.ToModel(),
                Status = dto.Status,
                ExternalCode = dto.ExternalCode,
                CatalogContext = dto.CatalogContext,
                ItemContextId = dto.ItemContextId,
                ParentOptionId = dto.ParentOptionId
            };
        }

        /// <summary>
        /// Reverse of the context modifier mapper; a null Price stays null.
        /// </summary>
        public static ContextModifierDto? ToDto(this ContextModifierModel? model)
        {
            if (model == null)
                return null;

            return new ContextModifierDto
            {
                Price = model.Price?.ToDto(),
                Status = model.Status,
                ExternalCode = model.ExternalCode,
                CatalogContext = model.CatalogContext,
                ItemContextId = model.ItemContextId,
                ParentOptionId = model.ParentOptionId
            };
        }


        /// <summary>
        /// Maps the create-product payload. Weight and Error go through their own mappers, and Id
        /// is copied without Guid parsing.
        /// </summary>
        public static PostProductModel? ToModel(this PostProductDto? dto)
        {
            if (dto == null)
                return null;

            return new PostProductModel
            {
                Id = dto.Id,
                Name = dto.Name,
                Description = dto.Description,
                AdditionalInformation = dto.AdditionalInformation,
                ExternalCode = dto.ExternalCode,
                ImagePath = dto.ImagePath,
                Serving = dto.Serving,
                DietaryRestrictions = dto.DietaryRestrictions,
                Ean = dto.Ean,
                Weight = dto.Weight?.ToModel(),
                MultipleImages = dto.MultipleImages,
                Error = dto.Error?.ToModel()
            };
        }

        /// <summary>
        /// Has its own name rather than ToDto, because a second reverse mapper from the same
        /// PostProductModel type produces PutProductDto.
        /// </summary>
        public static PostProductDto? ToPostProductDto(this PostProductModel? model)
        {
            if (model == null)
                return null;

            return new PostProductDto
            {
                Id = model.Id,
                Name = model.Name,
                Description = model.Description,
                AdditionalInformation = model.AdditionalInformation,
                ExternalCode = model.ExternalCode,
                ImagePath = model.ImagePath,
                Serving = model.Serving,
                DietaryRestrictions = model.DietaryRestrictions,
                Ean = model.Ean,
                Weight = model.Weight?.ToDto(),
                MultipleImages = model.MultipleImages,
                Error = model.Error?.ToDto()
            };
        }

        /// <summary>
        /// Reuses PostProductModel for the update payload. Id and Error are not set, so they keep
        /// whatever defaults PostProductModel gives them.
        /// </summary>
        public static PostProductModel? ToModel(this PutProductDto? dto)
        {
            if (dto == null)
                return null;

            return new PostProductModel
            {
                Name = dto.Name,
                Description = dto.Description,
                AdditionalInformation = dto.AdditionalInformation,
                ExternalCode = dto.ExternalCode,
                ImagePath = dto.ImagePath,
                Serving = dto.Serving,
                DietaryRestrictions = dto.DietaryRestrictions,
                Ean = dto.Ean,
                Weight = dto.Weight?.ToModel(),
                MultipleImages = dto.MultipleImages
            };
        }

        /// <summary>
        /// Produces the update payload from the same model type; Id and Error are dropped even when
        /// the model has them.
        /// </summary>
        public static PutProductDto? ToPutProductDto(this PostProductModel? model)
        {
            if (model == null)
                return null;

            return new PutProductDto
            {
                Name = model.Name,
                Description = model.Description,
                AdditionalInformation = model.AdditionalInformation,
                ExternalCode = model.ExternalCode,
                ImagePath = model.ImagePath,
                Serving = model.Serving,
                DietaryRestrictions = model.DietaryRestrictions,
                Ean = model.Ean,
                Weight = model.Weight?.ToDto(),
                MultipleImages = model.MultipleImages
            };
        }


        /// <summary>
        /// Two-field copy of a quantity and its unit.
        /// </summary>
        public static WeightModel? ToModel(this WeightDto? dto)
        {
            if (dto == null)
                return null;

            return new WeightModel
            {
                Quantity = dto.Quantity,
                Unit = dto.Unit
            };
        }

        /// <summary>
        /// Reverse of the weight mapper.
        /// </summary>
        public static WeightDto? ToDto(this WeightModel? model)
        {
            if (model == null)
                return null;

            return new WeightDto
            {
                Quantity = model.Quantity,
                Unit = model.Unit
            };
        }

        /// <summary>
        /// Maps a category read from the catalog, converting its items with ToGetItemModel.
        /// </summary>
        public static GetCategoryModel? ToGetCategoryModel(this GetCategoryDto? dto)
        {
            if (dto == null)
                return null;

            return new GetCategoryModel
            {
                Id = dto.Id,
                Index = dto.Index,
                Name = dto.Name,
                ExternalCode = dto.ExternalCode,
                Status = dto.Status,
                // Mapeando Items para IList
                Items = dto.Items != null ? dto.Items.Select(i => i.ToGetItemModel())! .ToList() : null,
                Template = dto.Template,
                Error = dto.Error?.ToModel()
            };
        }

        /// <summary>
        /// Maps the paged-items response of one category. Each list uses null-conditional access,
        /// so a missing list stays null, and the null-forgiving operator does not change that.
        /// </summary>
        public static GetCategoryItemsModel? ToModel(this GetCategoryItemsDto? dto)
        {
            if (dto == null)
                return null;

            return new GetCategoryItemsModel
            {
                CategoryId = dto.CategoryId,
                Items = dto.Items?.Select(i => i.ToGetItemModel())! .ToList(),
                Products = dto.Products?.Select(p => p.ToProductModel())! .ToList(),
                OptionGroups = dto.OptionGroups?.Select(og => og.ToModel())! .ToList(),
                Options = dto.Options?.Select(o => o.ToModel())! .ToList(),
            };
        }

        /// <summary>
        /// Copies the paging fields as they are and maps each product entry with the ToModel
        /// overload matching its element type.
        /// </summary>
        public static ProductListModel? ToModel(this ProductListDto? dto)
        {
            if (dto == null)
                return null;

            return new ProductListModel
            {
                Page = dto.Page,
                Count = dto.Count,
                Limit = dto.Limit,
                ProductList = dto.ProductList?.Select(p => p.ToModel())! .ToList(),
            };
        }

        /// <summary>
        /// Converts an API error and its field-level details; a null Details list stays null.
        /// </summary>
        public static ErrorResponseModel? ToModel(this ErrorResponseDto? dto)
        {
            if (dto is null)
                return null;

            return new ErrorResponseModel
            {
                Code = dto.Code,
                Message = dto.Message,
                RequestId = dto.RequestId,
                Details = dto.Details?.Select(d => d.ToModel()).ToList()
            };
        }

        /// <summary>
        /// Reverse of the error mapper, so errors held on models can be put back on outgoing DTOs.
        /// </summary>
        public static ErrorResponseDto? ToDto(this ErrorResponseModel? model)
        {
            if (model is null)
                return null;

            return new ErrorResponseDto
            {
                Code = model.Code,
                Message = model.Message,
                RequestId = model.RequestId,
                Details = model.Details?.Select(d => d.ToDto()).ToList()
            };
        }

        /// <summary>
        /// Flat copy of one field-level error entry.
        /// </summary>
        public static ErrorResponseDetailsModel? ToModel(this ErrorResponseDetailsDto? dto)
        {
            if (dto is null)
                return null;

            return new ErrorResponseDetailsModel
            {
                Code = dto.Code,
                Field = dto.Field,
                Message = dto.Message,
            };
        }

        public static ErrorResponseDetailsDto? ToDto(this ErrorResponseDetailsModel? model)
        {
            if (model is null)
                return null;

            return new ErrorResponseDetailsDto
            {
                Code = model.Code,
                Field = model.Field,
                Message = model.Message,
            };
        }

        /// <summary>
        /// Maps an item as returned by catalog reads. Option groups go through ToOptionGroupModel,
        /// which parses string ids into Guids, and SellingOption uses the SellingOptionDto
        /// overload.
        /// </summary>
        public static GetItemModel? ToGetItemModel(this GetItemDto? dto)
        {
            if (dto == null)
                return null;

            return new GetItemModel
            {
                Id = dto.Id,
                Name = dto.Name,
                Description = dto.Description,
                ExternalCode = dto.ExternalCode,
                Status = dto.Status,
                Sequence = dto.Sequence,
                Index = dto.Index,
                ProductId = dto.ProductId,
                Price = dto.Price?.ToModel(),
                ImagePath = dto.ImagePath,
                Shifts = dto.Shifts?.Select(s => s.ToModel()).ToList(),
                Serving = dto.Serving,
                DietaryRestrictions = dto.DietaryRestrictions,
                OptionGroups = dto.OptionGroups?.Select(og => og.ToOptionGroupModel()).ToList(),
                HasOptionGroups = dto.HasOptionGroups,
                ContextModifiers = dto.ContextModifiers?.Select(cm => cm.ToModel()).ToList(),
                Ean = dto.Ean,
                SellingOption = dto.SellingOption?.ToModel()
            };
        }

        /// <summary>
        /// Does the same job as the OptionGroupDto overload, but from the read shape: same Guid
        /// fallback and the same empty-list defaults for OptionIds and Options, with options mapped
        /// by ToOptionModel.
        /// </summary>
        public static OptionGroupModel? ToOptionGroupModel(this GetOptionGroupDto? dto)
        {
            if (dto == null)
                return null;
            return new OptionGroupModel
            {
                Id = Guid.TryParse(dto.Id, out var guid) ? guid : Guid.Empty,
                Min = dto.Min,
                Max = dto.Max,
                Name = dto.Name,
                Status = dto.Status,
                ExternalCode = dto.ExternalCode,
                Sequence = dto.Sequence,
                Index = dto.Index,
                OptionGroupType = dto.OptionGroupType,
                OptionIds = dto.OptionIds ?? new System.Collections.Generic.List<Guid>(),
                Options = dto.Options?.Select(o => o.ToOptionModel()).ToList() ?? new System.Collections.Generic.List<OptionModel>()
            };
        }


        /// <summary>
        /// Keeps the read shape instead of converting to OptionGroupModel. Id is copied without
        /// parsing, and a null Options stays null.
        /// </summary>
        public static DeliveryIntegration.Domain.Models.Catalogo.Item.GetOptionGroupModel? ToGetOptionGroupModel(this GetOptionGroupDto? dto)
        {
            if (dto == null)
                return null;
            return new DeliveryIntegration.Domain.Models.Catalogo.Item.GetOptionGroupModel
            {
                Id = dto.Id,
                Min = dto.Min,
                Max = dto.Max,
                Name = dto.Name,
                Status = dto.Status,
                ExternalCode = dto.ExternalCode,
                Sequence = dto.Sequence,
                Index = dto.Index,
                OptionGroupType = dto.OptionGroupType,
                Options = dto.Options?.Select(o => o.ToGetOptionModel()).ToList()
            };
        }

        /// <summary>
        /// Flat read-shape option mapping; Id and ProductId are copied as they are, and only Price
        /// is converted.
        /// </summary>
        public static DeliveryIntegration.Domain.Models.Catalogo.Item.GetOptionModel? ToGetOptionModel(this GetOptionDto? dto)
        {
            if (dto == null)
                return null;
            return new DeliveryIntegration.Domain.Models.Catalogo.Item.GetOptionModel
            {
                Id = dto.Id,
                Name = dto.Name,
                ProductId = dto.ProductId,
                Status = dto.Status,
                Sequence = dto.Sequence,
                Index = dto.Index,
                Price = dto.Price?.ToModel(),
                ExternalCode = dto.ExternalCode,
                Description = dto.Description,
                ImagePath = dto.ImagePath
            };
        }

        /// <summary>
        /// Converts a read-shape option into the same OptionModel used elsewhere, parsing Id and
        /// ProductId with the Guid.Empty fallback.
        /// </summary>
        public static OptionModel? ToOptionModel(this GetOptionDto? dto)
        {
            if (dto == null)
                return null;

            return new OptionModel
            {
                Id = Guid.TryParse(dto.Id, out var guid) ? guid : Guid.Empty,
                Name = dto.Name,
                Status = dto.Status,
                Index = dto.Index,
                Price = dto.Price?.ToModel(),
                ProductId = Guid.TryParse(dto.ProductId, out var pid) ? pid : Guid.Empty,
                Fractions = dto.Fractions?.Select(f =>
                {
                    // The result of TryParse is ignored; on failure it sets i to 0, so a fraction
                    // such as "1/2" or "x" becomes 0 and the list keeps its length.
                    int.TryParse(f, out var i);
                    return i;
                }).ToList(),
                ExternalCode = dto.ExternalCode,
                Description = dto.Description,
                ImagePath = dto.ImagePath,
                Sequence = dto.Sequence,
                ContextModifiers = dto.ContextModifiers?.Select(cm => cm.ToModel()).ToList()
            };
        }

        /// <summary>
        /// The parameter is not declared nullable, but the null check still returns null for a null
        /// reference.
        /// </summary>
        public static SellingOptionModel? ToModel(this SellingOptionDto dto)
        {
            if (dto == null)
                return null;

            return new SellingOptionModel
            {
                Minimum = dto.Minimum,
                Incremental = dto.Incremental,
                AvailableUnits = dto.AvailableUnits,
                AverageUnit = dto.AverageUnit
            };
        }

        /// <summary>
        /// Copies the batch tracking fields and maps each per-resource result with the
        /// GetBatchOperationDto overload below; the error uses the ErrorResponseDto overload.
        /// </summary>
        public static BatchFollowUpModel ToModel(this BatchFollowUpDto dto)
        {
            if (dto == null)
                return null;

            return new BatchFollowUpModel
            {
                url = dto.url,
                batchId = dto.batchId,
                batchStatus = dto.batchStatus,
                results = dto.results?.Select(r => r.ToModel()).ToList()!,
                error = dto.error?.ToModel()
            };
        }

        /// <summary>
        /// Flat copy of one batch result: the resource it concerns, its outcome and any failure
        /// reason.
        /// </summary>
        public static GetBatchOperationModel? ToModel(this GetBatchOperationDto dto)
        {
            if (dto == null)
                return null;

            return new GetBatchOperationModel
            {
                resourceId = dto.resourceId,
                result = dto.result,
                failureReason = dto.failureReason
            };
        }

        /// <summary>
        /// Builds the item external-code patch; each per-catalog code is converted with the
        /// ExternalCodeByCatalogModel overload, and a null list stays null.
        /// </summary>
        public static PatchItemExternalCodeDto ToDto(this PatchItemExternalCodeModel model)
        {
            if (model == null)
                return null;

            return new PatchItemExternalCodeDto
            {
                ItemId = model.ItemId,
                ExternalCode = model.ExternalCode,
                ExternalCodeByCatalog = model.ExternalCodeByCatalog?.Select(e => e.ToDto()).ToList()!
            };
        }
        /// <summary>
        /// Same shape as the item patch, plus ParentCustomizationOptionId, which is copied
        /// unchanged.
        /// </summary>
        public static PatchOptionExternalCodeDto ToDto(this PatchOptionExternalCodeModel model)
        {
            if (model == null)
                return null;

            return new PatchOptionExternalCodeDto
            {
                OptionId = model.OptionId,
                ExternalCode = model.ExternalCode,
                ExternalCodeByCatalog = model.ExternalCodeByCatalog?.Select(e => e.ToDto()).ToList()!,
                ParentCustomizationOptionId = model.ParentCustomizationOptionId
            };
        }
        /// <summary>
        /// Maps one external code paired with the catalog context it applies to.
        /// </summary>
        public static ExternalCodeByCatalogModel? ToModel(this ExternalCodeByCatalog dto)
        {
            if (dto == null)
                return null;

            return new ExternalCodeByCatalogModel
            {
                ExternalCode = dto.ExternalCode,
                CatalogContext = dto.CatalogContext,
            };
        }

        /// <summary>
        /// Reverse of the mapper above, used by both external-code patch mappers.
        /// </summary>
        public static ExternalCodeByCatalog ToDto(this ExternalCodeByCatalogModel model)
        {
            if (model == null)
                return null;

            return new ExternalCodeByCatalog
            {
                ExternalCode = model.ExternalCode,
                CatalogContext = model.CatalogContext,
            };
        }
    }
}
