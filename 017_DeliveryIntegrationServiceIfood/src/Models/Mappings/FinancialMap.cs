/*
 * Converts the Financial source types into the matching *Model types and is meant to be loaded
 * into an AutoMapper configuration. The first six maps fill members purely by name, while the sale
 * map spells out each member and links to the payment, billing, transfer and bank-account maps for
 * its nested objects. Mapping a sale therefore walks sale, then payment, billing and transfer,
 * then bank account. The sale map and the four maps it reaches also use ReverseMap, so models can
 * be turned back into Financial types along the same chain.
 */
using DeliveryIntegration.Domain.Models.Financial;
using AutoMapper;

namespace DeliveryIntegration.Service.Ifood.Models.Mappings;

/// <summary>
/// These maps take effect only once this profile is added to a mapper configuration. Until then,
/// calls to map these types fail.
/// </summary>
public class FinancialMap  : Profile
{
    /// <summary>
    /// Every map is declared in this constructor. AutoMapper resolves them together when the
    /// configuration is built, so a map may refer to a nested map that is declared further down.
    /// </summary>
    public FinancialMap()
    {
        // These six maps rely on AutoMapper's naming convention. Each destination member is filled
        // from the source member with the same name. None of them calls ReverseMap, so these
        // models cannot be mapped back to their source types.
        CreateMap<Financial.ReconciliationResponse, ReconciliationModel>();
        CreateMap<Financial.Metadata, MetadataModel>();
        CreateMap<Financial.ListTransferResponse, ListTransferModel>();
        CreateMap<Financial.Settlement, SettlementModel>();
        CreateMap<Financial.AccountDetails, AccountDetailsModel>();
        CreateMap<Financial.ClosingItem, ClosingItemModel>();
        // Most of these member pairs share a name. The last three do not: PaymentModel,
        // BillingModel and TransferModel are read from Payment, Billing and Transfer. Convention
        // alone would not pair those, and each one relies on its nested map below. ReverseMap adds
        // the model-to-response direction.
        CreateMap<Financial.ExternalConciliationSaleResponse, ExternalConciliationSaleModel>()
            .ForMember(dest => dest.OrderId, opts => opts.MapFrom(src => src.OrderId))
            .ForMember(dest => dest.OrderDate, opts => opts.MapFrom(src => src.OrderDate))
            .ForMember(dest => dest.LastProcessingDate, opts => opts.MapFrom(src => src.LastProcessingDate))
            .ForMember(dest => dest.OrderStatus, opts => opts.MapFrom(src => src.OrderStatus))
            .ForMember(dest => dest.CompanyName, opts => opts.MapFrom(src => src.CompanyName))
            .ForMember(dest => dest.DocumentNumber, opts => opts.MapFrom(src => src.DocumentNumber))
            .ForMember(dest => dest.BusinessModelOrder, opts => opts.MapFrom(src => src.BusinessModelOrder))
            .ForMember(dest => dest.PeriodId, opts => opts.MapFrom(src => src.PeriodId))
            .ForMember(dest => dest.OrderDateTime, opts => opts.MapFrom(src => src.OrderDateTime))
            .ForMember(dest => dest.LastProcessingDateTime, opts => opts.MapFrom(src => src.LastProcessingDateTime))
            .ForMember(dest => dest.DeliveryProviderType, opts => opts.MapFrom(src => src.DeliveryProviderType))
            .ForMember(dest => dest.SalesChannel, opts => opts.MapFrom(src => src.SalesChannel))
            .ForMember(dest => dest.DisplayId, opts => opts.MapFrom(src => src.DisplayId))
            .ForMember(dest => dest.PaymentModel, opts => opts.MapFrom(src => src.Payment))
            .ForMember(dest => dest.BillingModel, opts => opts.MapFrom(src => src.Billing))
            .ForMember(dest => dest.TransferModel, opts => opts.MapFrom(src => src.Transfer)).ReverseMap();
             
        // Used for the sale's PaymentModel member. Its ReverseMap lets the reverse sale map
        // rebuild a Payment from a PaymentModel.
        CreateMap<Financial.Payment, PaymentModel>()
            .ForMember(dest => dest.Type, opts => opts.MapFrom(src => src.Type))
            .ForMember(dest => dest.Method, opts => opts.MapFrom(src => src.Method))
            .ForMember(dest => dest.Brand, opts => opts.MapFrom(src => src.Brand))
            .ForMember(dest => dest.Liability, opts => opts.MapFrom(src => src.Liability))
            .ForMember(dest => dest.CardNumber, opts => opts.MapFrom(src => src.CardNumber))
            .ForMember(dest => dest.Nsu, opts => opts.MapFrom(src => src.Nsu))
            .ReverseMap();
        
        // Amounts and rates are copied one to one, with no rounding or unit conversion. If a
        // member's type were changed on one side only, AutoMapper would need a type converter for
        // that member.
        CreateMap<Financial.Billing, BillingModel>()
            .ForMember(dest => dest.Gmv, opts => opts.MapFrom(src => src.Gmv))
            .ForMember(dest => dest.InitialTotalBag, opts => opts.MapFrom(src => src.InitialTotalBag))
            .ForMember(dest => dest.TotalBag, opts => opts.MapFrom(src => src.TotalBag))
            .ForMember(dest => dest.DeliveryFee, opts => opts.MapFrom(src => src.DeliveryFee))
            .ForMember(dest => dest.BenefitIfood, opts => opts.MapFrom(src => src.BenefitIfood))
            .ForMember(dest => dest.BenefitMerchant, opts => opts.MapFrom(src => src.BenefitMerchant))
            .ForMember(dest => dest.Commission, opts => opts.MapFrom(src => src.Commission))
            .ForMember(dest => dest.AcquirerFee, opts => opts.MapFrom(src => src.AcquirerFee))
            .ForMember(dest => dest.DeliveryCommission, opts => opts.MapFrom(src => src.DeliveryCommission))
            .ForMember(dest => dest.CommissionRate, opts => opts.MapFrom(src => src.CommissionRate))
            .ForMember(dest => dest.AcquirerFeeRate, opts => opts.MapFrom(src => src.AcquirerFeeRate))
            .ForMember(dest => dest.AnticipationFee, opts => opts.MapFrom(src => src.AnticipationFee))
            .ForMember(dest => dest.AnticipationFeeRate, opts => opts.MapFrom(src => src.AnticipationFeeRate))
            .ForMember(dest => dest.SmallOrderFee, opts => opts.MapFrom(src => src.SmallOrderFee))
            .ForMember(dest => dest.TotalDebit, opts => opts.MapFrom(src => src.TotalDebit))
            .ForMember(dest => dest.TotalCredit, opts => opts.MapFrom(src => src.TotalCredit))
            .ForMember(dest => dest.BenefitPaymentCredit, opts => opts.MapFrom(src => src.BenefitPaymentCredit))
            .ForMember(dest => dest.BenefitAcquirerFee, opts => opts.MapFrom(src => src.BenefitAcquirerFee))
            .ForMember(dest => dest.ConsumerPaymentIfood, opts => opts.MapFrom(src => src.ConsumerPaymentIfood))
            .ReverseMap();
        
        // ExpectedBankAccountModel is read from ExpectedBankAccount. These names differ, so the
        // explicit MapFrom is what links them, and the link depends on the bank-account map that
        // follows.
        CreateMap<Financial.Transfer, TransferModel>()
            .ForMember(dest => dest.ExpectedTransferDate, opts => opts.MapFrom(src => src.ExpectedTransferDate))
            .ForMember(dest => dest.ExpectedBankAccountModel, opts => opts.MapFrom(src => src.ExpectedBankAccount))
            .ReverseMap();
        
        // This is the last step of the sale chain. Its ReverseMap is what allows a reverse
        // transfer map to rebuild the nested bank account.
        CreateMap<Financial.ExpectedBankAccount, ExpectedBankAccountModel>()
            .ForMember(dest => dest.BankNumber, opts => opts.MapFrom(src => src.BankNumber))
            .ForMember(dest => dest.BankName, opts => opts.MapFrom(src => src.BankName))
            .ForMember(dest => dest.BranchCode, opts => opts.MapFrom(src => src.BranchCode))
            .ForMember(dest => dest.BranchCodeDigit, opts => opts.MapFrom(src => src.BranchCodeDigit))
            .ForMember(dest => dest.AccountNumber, opts => opts.MapFrom(src => src.AccountNumber))
            .ForMember(dest => dest.AccountNumberDigit, opts => opts.MapFrom(src => src.AccountNumberDigit)).ReverseMap();
    }
}
