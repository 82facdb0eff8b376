/*
 * Defines the data shapes passed between the delivery integration layers: financial statement rows
 * and reconciliation results, store and custom API settings, catalog categories, items, products,
 * option groups and their patch requests, plus the parameter objects given to integration services
 * and a table of HTTP status codes. Nearly all classes are plain property bags with no behavior.
 * The logic is limited to two computed properties, the option group checks and constructors that
 * give new catalog objects fresh Guid ids and empty lists. The service parameter classes take
 * their values only through constructors and expose private setters, and three subclasses reuse
 * the origin and merchant pair from their base.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Numerics;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;

namespace DeliveryIntegration.Domain.Models.Financial {
    /// <summary>
    /// Every amount and date here is nullable, so a value that is absent stays distinct from zero
    /// or a real date. Competencia is a string, so no date format is checked at this level.
    /// </summary>
    public class LancamentoFinanceiroModel {
        public string Competencia { get; set; }
        public DateTime? DataFatoGerador { get; set; }
        public string FatoGerador { get; set; }
        public string TipoLancamento { get; set; }
        public string DescricaoLancamento { get; set; }
        public decimal? Valor { get; set; }
        public decimal? BaseCalculo { get; set; }
        public decimal? PercentualTaxa { get; set; }
        public string PedidoAssociadoIfood { get; set; }
        public string PedidoAssociadoIfoodCurto { get; set; }
        public string PedidoAssociadoExterno { get; set; }
        public string MotivoCancelamento { get; set; }
        public string DescricaoOcorrencia { get; set; }
        public DateTime? DataCriacaoPedidoAssociado { get; set; }
        public DateTime? DataRepasseEsperada { get; set; }
        public decimal? ValorTransacao { get; set; }
        public string LojaId { get; set; }
        public string LojaIdCurto { get; set; }
        public string LojaIdExterno { get; set; }
        public string Cnpj { get; set; }
        public string Titulo { get; set; }
        public DateTime? DataFaturamento { get; set; }
        public DateTime? DataApuracaoInicio { get; set; }
        public DateTime? DataApuracaoFim { get; set; }
        public decimal? ValorCestaInicial { get; set; }
        public decimal? ValorCestaFinal { get; set; }
        public string ResponsavelTransacao { get; set; }
        public string CanalVendas { get; set; }
        public string ImpactoNoRepasse { get; set; }
    }
    /// <summary>
    /// Balance is a double while the statement amounts above are decimal. The period bounds are
    /// strings, and Settlements stays null until something assigns it.
    /// </summary>
    public class ListTransferModel {
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
        public double Balance { get; set; }
        public string MerchantId { get; set; }
        public List<SettlementModel> Settlements { get; set; }
    }
    /// <summary>
    /// Counts and the hash are all kept as strings. Nothing here parses the counts or checks the
    /// hash against file content.
    /// </summary>
    public class MetadataModel {
        public string TotalPedidoAssociadoIfood { get; set; }
        public string Sha256 { get; set; }
        public string TotalLinhas { get; set; }
    }
    /// <summary>
    /// CreatedAt is not nullable, so an instance whose value was never set reports
    /// DateTime.MinValue rather than null. Metadata stays null until assigned.
    /// </summary>
    public class ReconciliationModel {
        public string DownloadPath { get; set; }
        public DateTime CreatedAt { get; set; }
        public MetadataModel Metadata { get; set; }
    }
    /// <summary>
    /// IsConflict defaults to false, so a result built without setting it reads as no conflict.
    /// </summary>
    public class ReconciliationOnDemandGenerateModel {
        public string Competence { get; set; }
        public string MerchantId { get; set; }
        public string RequestId { get; set; }
        public bool IsConflict { get; set; }
    }
    /// <summary>
    /// Status is free text, not an enum, so any value a caller supplies is stored unchecked.
    /// </summary>
    public class ReconciliationOnDemandStatusModel {
        public string Id { get; set; }
        public string Status { get; set; }
        public string MerchantId { get; set; }
        public string Competence { get; set; }
        public string FilePath { get; set; }
    }
    /// <summary>
    /// Both calculation dates are strings, and ClosingItems is null until assigned.
    /// </summary>
    public class SettlementModel {
        public string StartDateCalculation { get; set; }
        public string EndDateCalculation { get; set; }
        public List<ClosingItemModel> ClosingItems { get; set; }
    }
}
namespace DeliveryIntegration.Domain.Models.Didi {
    /// <summary>
    /// AppId is a nullable BigInteger, so it can hold ids beyond the range of long, while ShopId is
    /// a nullable long and AppShopId a string. TokenExpiresIn holds a point in time, not a
    /// duration. StoreOpened defaults to false.
    /// </summary>
    public class DidiConfig {
        public BigInteger? AppId { get; set; }
        public long? ShopId { get; set; }
        public string AppShopId { get; set; }
        public string AuthToken { get; set; }
        public DateTime? TokenExpiresIn { get; set; }
        public bool StoreOpened { get; set; }
    }
}
namespace DeliveryIntegration.Domain.Models.CustomApi {
    /// <summary>
    /// Id is a short, so it is limited to the range -32768 to 32767.
    /// </summary>
    public class CustomApiProvider {
        public short Id { get; set; }
        public string Name { get; set; }
    }
    /// <summary>
    /// The URLs and token are plain strings with no format check. Any of them can be null if left
    /// unset.
    /// </summary>
    public class DeliveryCustomApiConfig {
        public string AccessToken { get; set; }
        public string PoolingUrl { get; set; }
        public string OrderDetailsUrl { get; set; }
        public string OrderStatusUpdateUrl { get; set; }
        public string PostOrderDetailsUrl { get; set; }
    }
}
namespace DeliveryIntegration.Domain.Models.Catalogo {
    /// <summary>
    /// The lower-case property names are used as they stand. The results list holds one entry per
    /// resource in the batch, and error is a separate object that may be null.
    /// </summary>
    public class BatchFollowUpModel {
        public string url { get; set; }
        public string batchId { get; set; }
        public string batchStatus { get; set; }
        public List<GetBatchOperationModel> results { get; set; }
        public DeliveryIntegration.Domain.Models.Responses.ErrorResponseModel error { get; set; }
    }
    /// <summary>
    /// The four lists are typed as IList and no constructor fills them, so each one is null until
    /// assigned.
    /// </summary>
    public class GetCategoryItemsModel {
        public string CategoryId { get; set; }
        public IList<GetItemModel> Items { get; set; }
        public IList<ProductModel> Products { get; set; }
        public IList<OptionGroupModel> OptionGroups { get; set; }
        public IList<OptionModel> Options { get; set; }
        public DeliveryIntegration.Domain.Models.Responses.ErrorResponseModel Error { get; set; }
    }
    /// <summary>
    /// Index defaults to 0 when unset. Items is null until assigned.
    /// </summary>
    public class GetCategoryModel {
        public string Id { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public string Status { get; set; }
        public IList<GetItemModel> Items { get; set; }
        public string Template { get; set; }
        public DeliveryIntegration.Domain.Models.Responses.ErrorResponseModel Error { get; set; }
        /// <summary>
        /// Reading EhPizza on a category whose Template was never set returns false. The match is
        /// a substring test, so any template name containing "pizza" in any letter case counts as
        /// a pizza category.
        /// </summary>
        public bool EhPizza => Template?.ToLower().Contains("pizza") == true;
    }
    public class PostCategoryModel {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public string Status { get; set; }
        public int Index { get; set; }
        public string Template { get; set; }
        public DeliveryIntegration.Domain.Models.Responses.ErrorResponseModel Error { get; set; }
    }
}
namespace DeliveryIntegration.Domain.Models.Catalogo {
    /// <summary>
    /// Each field is free text, so the outcome of an operation is read by comparing strings.
    /// </summary>
    public class GetBatchOperationModel {
        public string resourceId { get; set; }
        public string result { get; set; }
        public string failureReason { get; set; }
    }
    /// <summary>
    /// ModifiedAt is not nullable and reads DateTime.MinValue if never set.
    /// </summary>
    public class GetCatalogModel {
        public string CatalogId { get; set; }
        public string Status { get; set; }
        public List<string> Context { get; set; }
        public DateTime ModifiedAt { get; set; }
        public string GroupId { get; set; }
        /// <summary>
        /// The name is computed again on every read and never stored, and only the first Context
        /// entry counts. For example, ["DEFAULT","X"] gives "Cardápio digital" and ["X","DEFAULT"]
        /// gives "Entrega". string.Equals compares ordinally with case, so "default" also gives
        /// "Entrega".
        /// </summary>
        public string CatalogName {
            get {
                var catalogName = string.Empty;

                if (Context != null) {
                    // FirstOrDefault returns null when Context is an empty list, which the
                    // comparison below treats as not "DEFAULT". So an empty list maps to
                    // "Entrega", unlike a null list, which returns an empty string.
                    catalogName = Context.FirstOrDefault();
                    catalogName = "DEFAULT".Equals(catalogName) ? "Cardápio digital" : "Entrega";
                }

                return catalogName;
            }
        }
    }
}
namespace DeliveryIntegration.Domain.Models.Catalogo {
    /// <summary>
    /// Both timestamps are non-nullable and fall back to DateTime.MinValue when absent.
    /// </summary>
    public class GetChangelogModel {
        public string OwnerId { get; set; }
        public string CatalogId { get; set; }
        public string CategoryId { get; set; }
        public string CategoryStatus { get; set; }
        public DateTime ModifiedAt { get; set; }
        public DateTime ChangelogIngestedAt { get; set; }
        public string SystemId { get; set; }
    }
    /// <summary>
    /// Ties one Status, Price and ExternalCode to a single CatalogContext string. ItemContextId and
    /// ParentOptionId hold the related item context and option as strings.
    /// </summary>
    public class ContextModifierModel {
        public string Status { get; set; }
        public PriceModel Price { get; set; }
        public string ExternalCode { get; set; }
        public string CatalogContext { get; set; }
        public string ItemContextId { get; set; }
        public string ParentOptionId { get; set; }
    }
    /// <summary>
    /// One entry pairs an external code with the catalog context it applies to. A list of these
    /// sits in the external code patch models below.
    /// </summary>
    public class ExternalCodeByCatalogModel {
        public string ExternalCode { get; set; }
        public string CatalogContext { get; set; }
    }
    public class FullItemModel {
        /// <summary>
        /// Each instance gets its own ItemModel, which builds its own Guid Id, and three empty
        /// lists. Callers can then Add without null checks, while Name and Error stay null.
        /// </summary>
        public FullItemModel() {
            Item = new ItemModel();
            Products = new List<ProductModel>();
            OptionGroups = new List<OptionGroupModel>();
            Options = new List<OptionModel>();
        }

        public string Name { get; set; }
        public ItemModel Item { get; set; }
        public List<ProductModel> Products { get; set; }
        public List<OptionGroupModel> OptionGroups { get; set; }
        public List<OptionModel> Options { get; set; }
        public DeliveryIntegration.Domain.Models.Responses.ErrorResponseModel Error { get; set; }
    }
    /// <summary>
    /// No constructor runs here, so Price, Shifts, ContextModifiers, OptionGroups and the other
    /// references stay null until set, and Id is not generated.
    /// </summary>
    public class GetItemModel {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string CategoryId { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }
        public string ExternalCode { get; set; }
        public int Sequence { get; set; }
        public int Index { get; set; }
        public string ProductId { get; set; }
        public string ImagePath { get; set; }
        public PriceModel Price { get; set; }
        public List<ShiftModel> Shifts { get; set; }
        public string Serving { get; set; }
        public List<string> DietaryRestrictions { get; set; }
        public bool HasOptionGroups { get; set; }
        public List<ContextModifierModel> ContextModifiers { get; set; }
        public string Ean { get; set; }
        public DeliveryIntegration.Service.Ifood.Models.Catalog.SellingOptionModel SellingOption { get; set; }
        public List<OptionGroupModel> OptionGroups { get; set; }
    }
    public class ItemModel {
        /// <summary>
        /// Id is a Guid in its default string form, 32 hex digits with four hyphens for 36
        /// characters. A value assigned later, for example by a deserializer, replaces it.
        /// </summary>
        public ItemModel() {
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }
        public string Type { get; set; }
        public string CategoryId { get; set; }
        public string Status { get; set; }
        public PriceModel Price { get; set; }
        public string ExternalCode { get; set; }
        public int Index { get; set; }
        public string ProductId { get; set; }
        public string Serving { get; set; }
        public List<ShiftModel> Shifts { get; set; }
        public List<string> Tags { get; set; }
        public List<ContextModifierModel> ContextModifiers { get; set; }
        /// <summary>
        /// Product is virtual, so a derived class can override its getter and setter.
        /// </summary>
        public virtual ProductModel Product { get; set; }
    }
}
namespace DeliveryIntegration.Domain.Models.Catalogo {
    public class OptionGroupModel {
        /// <summary>
        /// Every new group gets a fresh Guid and empty Options and OptionIds lists. A group built
        /// this way never starts with null collections.
        /// </summary>
        public OptionGroupModel() {
            Id = Guid.NewGuid();
            Options = new List<OptionModel>();
            OptionIds = new List<Guid>();
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public int Sequence { get; set; }
        public int Index { get; set; }
        public string Status { get; set; }
        public string OptionGroupType { get; set; }
        /// <summary>
        /// OptionIds and Options are separate lists, and nothing in this class keeps them in step.
        /// </summary>
        public List<Guid> OptionIds { get; set; }
        public List<OptionModel> Options { get; set; }
        public int TipoWizardConsumer { get; set; }

        /// <summary>
        /// A group counts as required when Min is 1 or more. For example, Min 2 gives true, and Min
        /// 0 gives false here and true in EhOpcional. A negative Min makes both checks false.
        /// </summary>
        public bool EhObrigatorio() {
            return Min >= 1;
        }

        public bool EhOpcional() {
            return Min == 0;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the copy keeps the same Id and refers to the
        /// same Options and OptionIds list instances. Adding to the copy's Options also changes the
        /// original's. The result is typed object and must be cast.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }
    }
    /// <summary>
    /// Carries one external code for the item plus an optional list of per-catalog codes. The price
    /// and status patches below follow the same pattern.
    /// </summary>
    public class PatchItemExternalCodeModel {
        public string ItemId { get; set; }
        public string ExternalCode { get; set; }
        public List<ExternalCodeByCatalogModel> ExternalCodeByCatalog { get; set; }
    }
    public class PatchItemPriceModel {
        public string ItemId { get; set; }
        public PriceModel Price { get; set; }
        public List<PriceByCatalogModel> PriceByCatalog { get; set; }
    }
    public class PatchItemStatusModel {
        public string ItemId { get; set; }
        public string Status { get; set; }
        public List<StatusByCatalogModel> StatusByCatalog { get; set; }
    }
    /// <summary>
    /// Value and OriginalValue are ints here but doubles in PriceModel. An explicit cast from
    /// double truncates toward zero, so 12.9 becomes 12.
    /// </summary>
    public class PriceByCatalogModel {
        public int Value { get; set; }
        public int OriginalValue { get; set; }
        public string CatalogContext { get; set; }
    }
    public class PriceModel {
        /// <summary>
        /// An empty price leaves Value and OriginalValue at 0 and ScalePrices null.
        /// </summary>
        public PriceModel() {

        }

        /// <summary>
        /// Sets only the two amounts, and ScalePrices stays null.
        /// </summary>
        public PriceModel(double value, double originalValue) {
            Value = value;
            OriginalValue = originalValue;
        }

        public double Value { get; set; }
        public double OriginalValue { get; set; }
        public List<ScalePriceModel> ScalePrices { get; set; }
    }
    /// <summary>
    /// Pairs a minimum quantity with an int price, unlike the double amounts in PriceModel.
    /// </summary>
    public class ScalePriceModel {
        public int MinQuantity { get; set; }
        public int Price { get; set; }
    }
    public class StatusByCatalogModel {
        public string Status { get; set; }
        public string CatalogContext { get; set; }
    }
    public class ItemSchedulesModel {
    }
    /// <summary>
    /// Minimum and Incremental default to 0, and AvailableUnits is null until assigned.
    /// </summary>
    public class ItemSellingOptionModel {
        public int Minimum { get; set; }
        public int Incremental { get; set; }
        public List<string> AvailableUnits { get; set; }
    }
    /// <summary>
    /// Enviar defaults to false, so an entry is not flagged unless a caller sets it.
    /// </summary>
    public class LojaCardapioModel {
        public bool Enviar { get; set; }
        public string MerchantId { get; set; }
        public string CatalogoId { get; set; }
        public string LojaNome { get; set; }
        public string CardapioNome { get; set; }
    }
    /// <summary>
    /// Unlike the item patch, the option patches carry ParentCustomizationOptionId, which ties the
    /// change to a parent option.
    /// </summary>
    public class PatchOptionExternalCodeModel {
        public string OptionId { get; set; }
        public string ExternalCode { get; set; }
        public string ParentCustomizationOptionId { get; set; }
        public List<ExternalCodeByCatalogModel> ExternalCodeByCatalog { get; set; }
    }
    public class PatchOptionPriceModel {
        public string OptionId { get; set; }
        public PriceModel Price { get; set; }
        public string ParentCustomizationOptionId { get; set; }
        public List<PriceByCatalogModel> PriceByCatalog { get; set; }
    }
    public class PatchOptionStatusModel {
        public string OptionId { get; set; }
        public string Status { get; set; }
        public string ParentCustomizationOptionId { get; set; }
        public List<StatusByCatalogModel> StatusByCatalog { get; set; }
    }
    /// <summary>
    /// No constructor assigns Id here, unlike ProductModel, so the caller must supply it.
    /// </summary>
    public class PostProductModel {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }
        public string ExternalCode { get; set; }
        public string ImagePath { get; set; }
        public string Serving { get; set; }
        public List<string> DietaryRestrictions { get; set; }
        public string Ean { get; set; }
        public WeightModel Weight { get; set; }
        public List<string> MultipleImages { get; set; }
        public DeliveryIntegration.Domain.Models.Responses.ErrorResponseModel Error { get; set; }
    }
    /// <summary>
    /// Page, Count and Limit default to 0. ProductList is null until assigned.
    /// </summary>
    public class ProductListModel {
        public int Page { get; set; }
        public int Count { get; set; }
        public int Limit { get; set; }
        public IList<PostProductModel> ProductList { get; set; }
    }
    public class ProductModel {
        /// <summary>
        /// A new product gets a fresh Guid, Serving set to "NOT_APPLICABLE" and an empty
        /// OptionGroups list. DietaryRestrictions, MultipleImages and Weight stay null, and
        /// Quantity starts at 0.
        /// </summary>
        public ProductModel() {
            Id = Guid.NewGuid();
            Serving = "NOT_APPLICABLE";
            OptionGroups = new List<OptionGroupModel>();
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }
        public string ImagePath { get; set; }
        public string Ean { get; set; }
        public string Serving { get; set; }
        public List<string> DietaryRestrictions { get; set; }
        /// <summary>
        /// Quantity is decimal here, while WeightModel.Quantity and SellableItemModel.ItemQuantity
        /// are ints.
        /// </summary>
        public decimal Quantity { get; set; }
        public List<OptionGroupModel> OptionGroups { get; set; }
        public WeightModel Weight { get; set; }
        public List<string> MultipleImages { get; set; }
        public DeliveryIntegration.Domain.Models.Responses.ErrorResponseModel Error { get; set; }
    }
    /// <summary>
    /// Resources is a plain list of strings with no constructor, so it is null unless the caller
    /// fills it.
    /// </summary>
    public class ProductPriceRequestModel {
        public string ProductId { get; set; }
        public PriceModel Price { get; set; }
        public List<string> Resources { get; set; }
    }
    /// <summary>
    /// Adds ExternalCode and CatalogId to the fields of ProductStatusRequestModel.
    /// </summary>
    public class ProductStatusBatchModel {
        public string ProductId { get; set; }
        public string ExternalCode { get; set; }
        public string Status { get; set; }
        public List<string> Resources { get; set; }
        public string CatalogId { get; set; }
    }
    public class ProductStatusRequestModel {
        public string ProductId { get; set; }
        public string Status { get; set; }
        public List<string> Resources { get; set; }
    }
    /// <summary>
    /// Quantity is an int, so a fractional weight cannot be stored here.
    /// </summary>
    public class WeightModel {
        public int Quantity { get; set; }
        public string Unit { get; set; }
    }
    /// <summary>
    /// ItemOptionGroups holds a single OptionGroupModel, not a list, despite its plural name.
    /// ItemMinSalePrice is an int, while ItemPrice uses double amounts.
    /// </summary>
    public class SellableItemModel {
        public string ItemId { get; set; }
        public string CategoryId { get; set; }
        public string ItemEan { get; set; }
        public string ItemExternalCode { get; set; }
        public string CategoryName { get; set; }
        public int CategoryIndex { get; set; }
        public string ItemName { get; set; }
        public string ItemDescription { get; set; }
        public string ItemAdditionalInformation { get; set; }
        public List<string> LogosUrls { get; set; }
        public int ItemIndex { get; set; }
        public PriceModel ItemPrice { get; set; }
        public int ItemMinSalePrice { get; set; }
        public ItemSchedulesModel ItemSchedules { get; set; }
        public string ItemPackaging { get; set; }
        public int ItemQuantity { get; set; }
        public string ItemUnit { get; set; }
        public OptionGroupModel ItemOptionGroups { get; set; }
        public ItemSellingOptionModel ItemSellingOption { get; set; }
        public List<string> ItemGeneralTags { get; set; }
        public List<string> ItemProductTags { get; set; }
    }
    /// <summary>
    /// The property shares its name with the GetCategoryModel type it lists.
    /// </summary>
    public class UnsellableItemsListModel {
        public IList<GetCategoryModel> GetCategoryModel { get; set; }
    }

}
namespace DeliveryIntegration.Domain.Models.Catalogo.Category {
    /// <summary>
    /// Carries no id, so it holds only the fields being changed and not which category they apply
    /// to.
    /// </summary>
    public class PatchCategoryModel {
        public string Name { get; set; }
        public string ExternalCode { get; set; }
        public string Status { get; set; }
        public int Index { get; set; }
    }
}
namespace DeliveryIntegration.Domain.Interfaces.Services.IntegrationOrder {
    /// <summary>
    /// Motivo is free text, and Tipo is an enum that holds its zero value when not set.
    /// </summary>
    public class SolicitacaoCancelamentoParam {
        public string Motivo { get; set; }
        public CancellationType Tipo { get; set; }
    }
}
namespace DeliveryIntegration.Domain.Interfaces.Services.Auxiliar {
    public class IntegrationDownloadFilesEvidence {
        public String FileName { get; private set; }
        public byte[] FileContent { get; private set; }

        /// <summary>
        /// Stores the array reference as given. FileContent cannot be reassigned from outside, but
        /// anyone holding the same array can still change its bytes.
        /// </summary>
        public IntegrationDownloadFilesEvidence(String fileName, byte[] fileContent) {
            FileName = fileName;
            FileContent = fileContent;
        }
    }
}
namespace DeliveryIntegration.Domain.Interfaces.Services.Auxiliar {
    public class IntegrationServiceParameters {
        public OrderOriginProvider OriginProvider { get; private set; }
        public String MerchantId { get; private set; }

        /// <summary>
        /// Both values are fixed at construction, and the setters are private.
        /// </summary>
        public IntegrationServiceParameters(OrderOriginProvider originProvider, String merchantId) {
            OriginProvider = originProvider;
            MerchantId = merchantId;
        }
    }
}

namespace DeliveryIntegration.Domain.Interfaces.Services.Auxiliar {
    /// <summary>
    /// Adds no members, so only the type itself distinguishes this from the base parameters.
    /// </summary>
    public class IntegrationServiceParametersCatalog : IntegrationServiceParameters {
        public IntegrationServiceParametersCatalog(OrderOriginProvider originProvider, String merchantId)
            : base(originProvider, merchantId) { }
    }
}


namespace DeliveryIntegration.Domain.Interfaces.Services.Auxiliar {
    /// <summary>
    /// Like the catalog variant, this passes both values to the base constructor and adds nothing.
    /// </summary>
    public class IntegrationServiceParametersFinancial : IntegrationServiceParameters {
        public IntegrationServiceParametersFinancial(OrderOriginProvider originProvider, String merchantId)
            : base(originProvider, merchantId) { }
    }
}

namespace DeliveryIntegration.Domain.Interfaces.Services.Auxiliar {
    public class IntegrationServiceParametersHandshake : IntegrationServiceParameters {
        /// <summary>
        /// The base constructor runs first and sets OriginProvider and MerchantId, then the two
        /// dispute fields are assigned. All four are read-only from outside.
        /// </summary>
        public IntegrationServiceParametersHandshake(OrderOriginProvider originProvider, String merchantId, String disputeId, String alternativeId)
            : base(originProvider, merchantId) {
            DisputeId = disputeId;
            AlternativeId = alternativeId;
        }
        public String DisputeId { get; private set; }
        public String AlternativeId { get; private set; }
    }
}

namespace DeliveryIntegration.Domain.EnumsConsumer {
    /// <summary>
    /// Each code is a static get-only property, not a const. The values are not compile-time
    /// constants, so they cannot be used in case labels or attribute arguments.
    /// </summary>
    public static class HttpCodes {
        public static int OK200 {
            get { return 200; }
        }

        public static int MultiStatus207 {
            get { return 207; }
        }

        public static int BadRequest400 {
            get { return 400; }
        }

        public static int Unauthorized401 {
            get { return 401; }
        }

        public static int Forbidden403 {
            get { return 403; }
        }

        public static int NotFound404 {
            get { return 404; }
        }

        public static int NotAcceptable406 {
            get { return 406; }
        }

        public static int Conflict409 {
            get { return 409; }
        }

        public static int ExpectationFailed417 {
            get { return 417; }
        }

        public static int ImATeapot418 {
            get { return 418; }
        }

        /// <summary>
        /// 499 and 524 are outside the standard HTTP status registry, unlike the other codes here.
        /// </summary>
        public static int ClientClosedRequest499 {
            get { return 499; }
        }

        public static int InternalServerError500 {
            get { return 500; }
        }

        public static int BadGateway502 {
            get { return 502; }
        }

        public static int ServiceUnavailable503 {
            get { return 503; }
        }

        public static int GatewayTimeout504 {
            get { return 504; }
        }

        public static int Timeout524 {
            get { return 524; }
        }
    }
}
