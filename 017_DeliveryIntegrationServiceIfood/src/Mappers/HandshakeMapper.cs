/*
 * Converts handshake dispute data in both directions between the service's DTOs and the domain
 * models, as extension methods. Each ToModel/ToDto pair copies fields one to one. Composite types
 * call the matching converter for each nested amount, item, garnish item, metadata or alternative,
 * so one call on a HandshakeDispute or HandshakeSettlement converts the whole tree. Every
 * converter returns null for a null source, so absent nested members pass through as null instead
 * of throwing. Lists are converted element by element when present and stay null when absent.
 */
using System.Linq;
using DeliveryIntegration.Domain.Models.Handshake;
using DeliveryIntegration.Service.Ifood.Models.Handshake;
using Amount = DeliveryIntegration.Service.Ifood.Models.Handshake.Amount;
using Item = DeliveryIntegration.Service.Ifood.Models.Handshake.Item;
using Media = DeliveryIntegration.Service.Ifood.Models.Handshake.Media;

namespace DeliveryIntegration.Service.Ifood.Mappers
{
    /// <summary>
    /// Extension methods are static calls, so an expression such as src.Amount.ToModel() still
    /// reaches the converter when Amount is null; the null guard at the top of each method then
    /// yields null rather than a NullReferenceException.
    /// </summary>
    public static class HandshakeMapper
    {
        public static AmountModel ToModel(this Amount src)
        {
            // This guard is what makes the nested calls in the Item, GarnishItem, Metadata and
            // alternative converters safe; removing it would make any DTO with a missing Amount
            // fail to convert.
            if (src == null) return null;
            return new AmountModel
            {
                Currency = src.Currency,
                Value = src.Value
            };
        }

        public static Amount ToDto(this AmountModel src)
        {
            if (src == null) return null;
            return new Amount
            {
                Currency = src.Currency,
                Value = src.Value
            };
        }

        public static MediaModel ToModel(this Media src)
        {
            if (src == null) return null;
            return new MediaModel
            {
                ContentType = src.ContentType ?? src.ContentTypeDev,
                Url = src.Url,
                ImageId = src.ImageId
            };
        }

        /// <summary>
        /// Writes only ContentType back, so a round trip moves a fallback value into ContentType
        /// and leaves ContentTypeDev unset on the new DTO.
        /// </summary>
        public static Media ToDto(this MediaModel src)
        {
            if (src == null) return null;
            return new Media
            {
                ContentType = src.ContentType,
                Url = src.Url,
                ImageId = src.ImageId
            };
        }

        /// <summary>
        /// The nested Amount is converted through the Amount converter into the differently named
        /// AmountModel property; every other field is assigned directly.
        /// </summary>
        public static ItemModel ToModel(this Item src)
        {
            if (src == null) return null;
            return new ItemModel
            {
                Id = src.Id,
                UniqueId = src.UniqueId,
                ExternalCode = src.ExternalCode,
                Quantity = src.Quantity,
                Index = src.Index,
                AmountModel = src.Amount.ToModel(),
                Reason = src.Reason,
                Name = src.Name
            };
        }

        /// <summary>
        /// Mirror of the Item ToModel: AmountModel goes back through the AmountModel converter to
        /// Amount, and a null AmountModel gives a null Amount.
        /// </summary>
        public static Item ToDto(this ItemModel src)
        {
            if (src == null) return null;
            return new Item
            {
                Id = src.Id,
                UniqueId = src.UniqueId,
                ExternalCode = src.ExternalCode,
                Quantity = src.Quantity,
                Index = src.Index,
                Amount = src.AmountModel.ToDto(),
                Reason = src.Reason,
                Name = src.Name
            };
        }

        /// <summary>
        /// A garnish item points to its parent with ParentUniqueId rather than having its own
        /// UniqueId, and carries no Name, so only these seven fields cross over.
        /// </summary>
        public static GarnishItemModel ToModel(this GarnishItem src)
        {
            if (src == null) return null;
            return new GarnishItemModel
            {
                Id = src.Id,
                ParentUniqueId = src.ParentUniqueId,
                ExternalCode = src.ExternalCode,
                Quantity = src.Quantity,
                Index = src.Index,
                AmountModel = src.Amount.ToModel(),
                Reason = src.Reason
            };
        }

        public static GarnishItem ToDto(this GarnishItemModel src)
        {
            if (src == null) return null;
            return new GarnishItem
            {
                Id = src.Id,
                ParentUniqueId = src.ParentUniqueId,
                ExternalCode = src.ExternalCode,
                Quantity = src.Quantity,
                Index = src.Index,
                Amount = src.AmountModel.ToDto(),
                Reason = src.Reason
            };
        }

        /// <summary>
        /// The three lists use ?. before Select, so a null list stays null while an empty list
        /// becomes a new empty list. ToList runs the conversion at once, so the model holds
        /// concrete lists rather than a deferred query over the DTO. A null element inside a list
        /// becomes a null entry, because each element converter returns null for null. The
        /// remaining three properties are assigned directly without per-element conversion.
        /// </summary>
        public static MetadataModel ToModel(this Metadata src)
        {
            if (src == null) return null;
            return new MetadataModel
            {
                MaxAmountModel = src.MaxAmount.ToModel(),
                AmountModel = src.Amount.ToModel(),
                EvidencesModel = src.Evidences?.Select(e => e.ToModel()).ToList(),
                ItemsModel = src.Item?.Select(i => i.ToModel()).ToList(),
                GarnishItemsModel = src.GarnishItems?.Select(g => g.ToModel()).ToList(),
                AllowedsAdditionalTimeInMinutes = src.AllowedsAdditionalTimeInMinutes,
                AllowedsAdditionalTimeReasons = src.AllowedsAdditionalTimeReasons,
                AcceptCancellationReasons = src.AcceptCancellationReasons
            };
        }

        /// <summary>
        /// Reverse of the Metadata ToModel with the same null rules. ItemsModel maps back to the
        /// DTO property named Item, the singular name used on the DTO side.
        /// </summary>
        public static Metadata ToDto(this MetadataModel src)
        {
            if (src == null) return null;
            return new Metadata
            {
                MaxAmount = src.MaxAmountModel.ToDto(),
                Amount = src.AmountModel.ToDto(),
                Evidences = src.EvidencesModel?.Select(e => e.ToDto()).ToList(),
                Item = src.ItemsModel?.Select(i => i.ToDto()).ToList(),
                GarnishItems = src.GarnishItemsModel?.Select(g => g.ToDto()).ToList(),
                AllowedsAdditionalTimeInMinutes = src.AllowedsAdditionalTimeInMinutes,
                AllowedsAdditionalTimeReasons = src.AllowedsAdditionalTimeReasons,
                AcceptCancellationReasons = src.AcceptCancellationReasons
            };
        }

        /// <summary>
        /// Offered and selected alternatives have the same shape but are separate types, so each
        /// gets its own pair; both hand their Metadata to the Metadata converter.
        /// </summary>
        public static DisputeAlternativeModel ToModel(this DisputeAlternative src)
        {
            if (src == null) return null;
            return new DisputeAlternativeModel
            {
                Id = src.Id,
                Type = src.Type,
                MetadataModel = src.Metadata.ToModel()
            };
        }

        public static DisputeAlternative ToDto(this DisputeAlternativeModel src)
        {
            if (src == null) return null;
            return new DisputeAlternative
            {
                Id = src.Id,
                Type = src.Type,
                Metadata = src.MetadataModel.ToDto()
            };
        }

        /// <summary>
        /// Used by the settlement converter for the alternative chosen to resolve a dispute.
        /// </summary>
        public static SelectedDisputeAlternativeModel ToModel(this SelectedDisputeAlternative src)
        {
            if (src == null) return null;
            return new SelectedDisputeAlternativeModel
            {
                Id = src.Id,
                Type = src.Type,
                MetadataModel = src.Metadata.ToModel()
            };
        }

        public static SelectedDisputeAlternative ToDto(this SelectedDisputeAlternativeModel src)
        {
            if (src == null) return null;
            return new SelectedDisputeAlternative
            {
                Id = src.Id,
                Type = src.Type,
                Metadata = src.MetadataModel.ToDto()
            };
        }

        /// <summary>
        /// Top of the dispute tree: scalar fields, including ExpiresAt and CreatedAt, are copied
        /// unchanged. Alternatives and Metadata are converted recursively, and a null Alternatives
        /// list stays null.
        /// </summary>
        public static HandshakeDisputeModel ToModel(this HandshakeDispute src)
        {
            if (src == null) return null;
            return new HandshakeDisputeModel
            {
                DisputeId = src.DisputeId,
                Action = src.Action,
                TimeoutAction = src.TimeoutAction,
                HandshakeType = src.HandshakeType,
                HandshakeGroup = src.HandshakeGroup,
                Message = src.Message,
                ExpiresAt = src.ExpiresAt,
                AlternativesModel = src.Alternatives?.Select(a => a.ToModel()).ToList(),
                MetadataModel = src.Metadata.ToModel(),
                CreatedAt = src.CreatedAt
            };
        }

        /// <summary>
        /// Exact inverse of the dispute ToModel, so a model can be sent back in the DTO form;
        /// AlternativesModel and MetadataModel follow the same null rules.
        /// </summary>
        public static HandshakeDispute ToDto(this HandshakeDisputeModel src)
        {
            if (src == null) return null;
            return new HandshakeDispute
            {
                DisputeId = src.DisputeId,
                Action = src.Action,
                TimeoutAction = src.TimeoutAction,
                HandshakeType = src.HandshakeType,
                HandshakeGroup = src.HandshakeGroup,
                Message = src.Message,
                ExpiresAt = src.ExpiresAt,
                Alternatives = src.AlternativesModel?.Select(a => a.ToDto()).ToList(),
                Metadata = src.MetadataModel.ToDto(),
                CreatedAt = src.CreatedAt
            };
        }

        /// <summary>
        /// Settlement results keep the dispute id and status and convert the selected alternative.
        /// A null SelectedDisputeAlternative gives a null SelectedDisputeAlternativeModel.
        /// </summary>
        public static HandshakeSettlementModel ToModel(this HandshakeSettlement src)
        {
            if (src == null) return null;
            return new HandshakeSettlementModel
            {
                DisputeId = src.DisputeId,
                Status = src.Status,
                Reason = src.Reason,
                SelectedDisputeAlternativeModel = src.SelectedDisputeAlternative.ToModel()
            };
        }

        public static HandshakeSettlement ToDto(this HandshakeSettlementModel src)
        {
            if (src == null) return null;
            return new HandshakeSettlement
            {
                DisputeId = src.DisputeId,
                Status = src.Status,
                Reason = src.Reason,
                SelectedDisputeAlternative = src.SelectedDisputeAlternativeModel.ToDto()
            };
        }

        /// <summary>
        /// Flat record with no nested types, so both directions are plain field copies apart from
        /// the null guard.
        /// </summary>
        public static HandshakePlatformCreatedModel ToModel(this HandshakePlatformCreated src)
        {
            if (src == null) return null;
            return new HandshakePlatformCreatedModel
            {
                Id = src.Id,
                Status = src.Status,
                Reason = src.Reason,
                DisputeId = src.DisputeId,
                CreatedAt = src.CreatedAt
            };
        }

        public static HandshakePlatformCreated ToDto(this HandshakePlatformCreatedModel src)
        {
            if (src == null) return null;
            return new HandshakePlatformCreated
            {
                Id = src.Id,
                Status = src.Status,
                Reason = src.Reason,
                DisputeId = src.DisputeId,
                CreatedAt = src.CreatedAt
            };
        }
    }
}
