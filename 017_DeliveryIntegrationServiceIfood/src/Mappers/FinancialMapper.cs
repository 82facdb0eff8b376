/*
 * Converts iFood financial data between two parallel sets of classes: each ToModel turns a
 * plain-named class (Payment, Billing, Settlement and so on) into its *Model counterpart, and each
 * ToDto turns it back. Every method returns null for a null input, so a nested object that is
 * missing stays missing instead of throwing. Composite types such as sales, transfers and
 * settlements build their nested parts by calling the other overloads here, which the compiler
 * picks by argument type. Payment details, reconciliation, on-demand generate and on-demand status
 * responses only map toward the model side. System.Linq is used to project settlement and closing
 * item lists.
 */
using System.Linq;
using DeliveryIntegration.Domain.Models.Financial;
using DeliveryIntegration.Service.Ifood.Models.Financial;

namespace DeliveryIntegration.Service.Ifood.Mappers
{
    /// <summary>
    /// Holds only stateless extension methods, so the mappers can be called in any order and from
    /// any thread without setup.
    /// </summary>
    public static class FinancialMapper
    {
        /// <summary>
        /// Copies all fourteen payment properties one by one into a new PaymentModel; both sides
        /// use the same property names.
        /// </summary>
        public static PaymentModel ToModel(this Payment src)
        {
            // This guard lets composite mappers pass an optional child straight in, as
            // ExternalConciliationSaleModel does with src.Payment, and get null back instead of an
            // exception.
            if (src == null) return null;
            return new PaymentModel
            {
                Status = src.Status,
                Type = src.Type,
                Method = src.Method,
                Brand = src.Brand,
                Liability = src.Liability,
                CardNumber = src.CardNumber,
                Acquirer = src.Acquirer,
                Nsu = src.Nsu,
                AuthCode = src.AuthCode,
                RefundType = src.RefundType,
                RefundValue = src.RefundValue,
                RefundDate = src.RefundDate,
                PaymentDate = src.PaymentDate,
                UpdatedAt = src.UpdatedAt
            };
        }

        /// <summary>
        /// Mirrors the Payment ToModel above with the same fourteen properties, so a property added
        /// to one direction has to be added to the other or it is lost on a round trip.
        /// </summary>
        public static Payment ToDto(this PaymentModel src)
        {
            if (src == null) return null;
            return new Payment
            {
                Status = src.Status,
                Type = src.Type,
                Method = src.Method,
                Brand = src.Brand,
                Liability = src.Liability,
                CardNumber = src.CardNumber,
                Acquirer = src.Acquirer,
                Nsu = src.Nsu,
                AuthCode = src.AuthCode,
                RefundType = src.RefundType,
                RefundValue = src.RefundValue,
                RefundDate = src.RefundDate,
                PaymentDate = src.PaymentDate,
                UpdatedAt = src.UpdatedAt
            };
        }


        /// <summary>
        /// Copies the nineteen billing amounts and rates as they are; no total, commission or rate
        /// is recalculated here, so values such as TotalDebit keep whatever the source held.
        /// </summary>
        public static BillingModel ToModel(this Billing src)
        {
            if (src == null) return null;
            return new BillingModel
            {
                Gmv = src.Gmv,
                InitialTotalBag = src.InitialTotalBag,
                TotalBag = src.TotalBag,
                DeliveryFee = src.DeliveryFee,
                BenefitIfood = src.BenefitIfood,
                BenefitMerchant = src.BenefitMerchant,
                Commission = src.Commission,
                AcquirerFee = src.AcquirerFee,
                DeliveryCommission = src.DeliveryCommission,
                CommissionRate = src.CommissionRate,
                AcquirerFeeRate = src.AcquirerFeeRate,
                AnticipationFee = src.AnticipationFee,
                AnticipationFeeRate = src.AnticipationFeeRate,
                SmallOrderFee = src.SmallOrderFee,
                TotalDebit = src.TotalDebit,
                TotalCredit = src.TotalCredit,
                BenefitPaymentCredit = src.BenefitPaymentCredit,
                BenefitAcquirerFee = src.BenefitAcquirerFee,
                ConsumerPaymentIfood = src.ConsumerPaymentIfood
            };
        }

        /// <summary>
        /// Reverse of the Billing ToModel; the property list must match that method's list for a
        /// model to convert back unchanged.
        /// </summary>
        public static Billing ToDto(this BillingModel src)
        {
            if (src == null) return null;
            return new Billing
            {
                Gmv = src.Gmv,
                InitialTotalBag = src.InitialTotalBag,
                TotalBag = src.TotalBag,
                DeliveryFee = src.DeliveryFee,
                BenefitIfood = src.BenefitIfood,
                BenefitMerchant = src.BenefitMerchant,
                Commission = src.Commission,
                AcquirerFee = src.AcquirerFee,
                DeliveryCommission = src.DeliveryCommission,
                CommissionRate = src.CommissionRate,
                AcquirerFeeRate = src.AcquirerFeeRate,
                AnticipationFee = src.AnticipationFee,
                AnticipationFeeRate = src.AnticipationFeeRate,
                SmallOrderFee = src.SmallOrderFee,
                TotalDebit = src.TotalDebit,
                TotalCredit = src.TotalCredit,
                BenefitPaymentCredit = src.BenefitPaymentCredit,
                BenefitAcquirerFee = src.BenefitAcquirerFee,
                ConsumerPaymentIfood = src.ConsumerPaymentIfood
            };
        }


        /// <summary>
        /// Converts the bank account nested inside a transfer. The six fields match by name on both
        /// sides, unlike AccountDetails below, which has no branch digit and calls the account
        /// digit AccountDigit.
        /// </summary>
        public static ExpectedBankAccountModel ToModel(this ExpectedBankAccount src)
        {
            if (src == null) return null;
            return new ExpectedBankAccountModel
            {
                BankNumber = src.BankNumber,
                BankName = src.BankName,
                BranchCode = src.BranchCode,
                BranchCodeDigit = src.BranchCodeDigit,
                AccountNumber = src.AccountNumber,
                AccountNumberDigit = src.AccountNumberDigit,
            };
        }

        public static ExpectedBankAccount ToDto(this ExpectedBankAccountModel src)
        {
            if (src == null) return null;
            return new ExpectedBankAccount
            {
                BankNumber = src.BankNumber,
                BankName = src.BankName,
                BranchCode = src.BranchCode,
                BranchCodeDigit = src.BranchCodeDigit,
                AccountNumber = src.AccountNumber,
                AccountNumberDigit = src.AccountNumberDigit,
            };
        }


        /// <summary>
        /// Here the property names differ between sides: the source's ExpectedBankAccount goes into
        /// the model's ExpectedBankAccountModel, converted by the ExpectedBankAccount overload
        /// above.
        /// </summary>
        public static TransferModel ToModel(this Transfer src)
        {
            if (src == null) return null;
            return new TransferModel
            {
                ExpectedTransferDate = src.ExpectedTransferDate,
                ExpectedBankAccountModel = ToModel(src.ExpectedBankAccount)
            };
        }

        /// <summary>
        /// Reverse of the Transfer ToModel; a TransferModel whose ExpectedBankAccountModel is null
        /// gives a Transfer with a null ExpectedBankAccount and the date still copied.
        /// </summary>
        public static Transfer ToDto(this TransferModel src)
        {
            if (src == null) return null;
            return new Transfer
            {
                ExpectedTransferDate = src.ExpectedTransferDate,
                ExpectedBankAccount = ToDto(src.ExpectedBankAccountModel)
            };
        }
        /// <summary>
        /// Copies the sale's thirteen scalar fields and delegates Payment, Billing and Transfer to
        /// their own overloads. For example, a sale with no Payment still yields a model with
        /// OrderId and DisplayId set and PaymentModel null.
        /// </summary>
        public static ExternalConciliationSaleModel ToModel(this ExternalConciliationSaleResponse src)
        {
            if (src == null) return null;
            return new ExternalConciliationSaleModel
            {
                OrderId = src.OrderId,
                OrderDate = src.OrderDate,
                LastProcessingDate = src.LastProcessingDate,
                OrderStatus = src.OrderStatus,
                CompanyName = src.CompanyName,
                DocumentNumber = src.DocumentNumber,
                BusinessModelOrder = src.BusinessModelOrder,
                PeriodId = src.PeriodId,
                OrderDateTime = src.OrderDateTime,
                LastProcessingDateTime = src.LastProcessingDateTime,
                DeliveryProviderType = src.DeliveryProviderType,
                SalesChannel = src.SalesChannel,
                DisplayId = src.DisplayId,
                PaymentModel = ToModel(src.Payment),
                BillingModel = ToModel(src.Billing),
                TransferModel = ToModel(src.Transfer),
            };
        }

        /// <summary>
        /// Reverse of the sale ToModel, rebuilding Payment, Billing and Transfer from the *Model
        /// properties through the ToDto overloads.
        /// </summary>
        public static ExternalConciliationSaleResponse ToDto(this ExternalConciliationSaleModel src)
        {
            if (src == null) return null;
            return new ExternalConciliationSaleResponse
            {
                OrderId = src.OrderId,
                OrderDate = src.OrderDate,
                LastProcessingDate = src.LastProcessingDate,
                OrderStatus = src.OrderStatus,
                CompanyName = src.CompanyName,
                DocumentNumber = src.DocumentNumber,
                BusinessModelOrder = src.BusinessModelOrder,
                PeriodId = src.PeriodId,
                OrderDateTime = src.OrderDateTime,
                LastProcessingDateTime = src.LastProcessingDateTime,
                DeliveryProviderType = src.DeliveryProviderType,
                SalesChannel = src.SalesChannel,
                DisplayId = src.DisplayId,
                Payment = ToDto(src.PaymentModel),
                Billing = ToDto(src.BillingModel),
                Transfer = ToDto(src.TransferModel)
            };
        }
        /// <summary>
        /// Keeps only the order id and the converted payment. There is no ToDto for this type, so
        /// it can only be mapped toward the model side.
        /// </summary>
        public static PaymentDetailsModel ToModel(this PaymentDetailsResponse src)
        {
            if (src == null) return null;
            return new PaymentDetailsModel
            {
                OrderId = src.OrderId,
                PaymentModel = ToModel(src.Payment)
            };
        }

        // AccountDetails
        public static AccountDetailsModel ToModel(this AccountDetails src)
        {
            // Converts the bank account attached to a closing item, copying six fields by name;
            // ClosingItem mapping reaches this overload through its AccountDetails property.
            if (src == null) return null;
            return new AccountDetailsModel
            {
                BankName = src.BankName,
                BankNumber = src.BankNumber,
                BranchCode = src.BranchCode,
                AccountNumber = src.AccountNumber,
                AccountDigit = src.AccountDigit,
                DocumentNumber = src.DocumentNumber
            };
        }

        public static AccountDetails ToDto(this AccountDetailsModel src)
        {
            // Reverse of the AccountDetails ToModel, called from the ClosingItem ToDto.
            if (src == null) return null;
            return new AccountDetails
            {
                BankName = src.BankName,
                BankNumber = src.BankNumber,
                BranchCode = src.BranchCode,
                AccountNumber = src.AccountNumber,
                AccountDigit = src.AccountDigit,
                DocumentNumber = src.DocumentNumber
            };
        }

        // ClosingItem
        public static ClosingItemModel ToModel(this ClosingItem src)
        {
            // Returns null for a null item, so a null entry in a settlement's ClosingItems list
            // becomes a null entry in the mapped list rather than an exception.
            if (src == null) return null;
            // AccountDetails keeps the same property name on both sides; only its type changes,
            // through the AccountDetails overload.
            return new ClosingItemModel
            {
                Id = src.Id,
                Type = src.Type,
                Amount = src.Amount,
                Status = src.Status,
                AccountDetails = ToModel(src.AccountDetails),
                PaymentDate = src.PaymentDate,
                TransactionId = src.TransactionId
            };
        }

        public static ClosingItem ToDto(this ClosingItemModel src)
        {
            // Reverse of the ClosingItem ToModel, converting the nested AccountDetailsModel back
            // with its ToDto.
            if (src == null) return null;
            return new ClosingItem
            {
                Id = src.Id,
                Type = src.Type,
                Amount = src.Amount,
                Status = src.Status,
                AccountDetails = ToDto(src.AccountDetails),
                PaymentDate = src.PaymentDate,
                TransactionId = src.TransactionId
            };
        }

        // Settlement
        public static SettlementModel ToModel(this Settlement src)
        {
            if (src == null) return null;
            // A null ClosingItems stays null because of the ?. operator, an empty list becomes a
            // new empty list, and three items become a new three-item list in the same order.
            // ToList runs the projection at once, so later changes to the source list do not reach
            // the model.
            return new SettlementModel
            {
                StartDateCalculation = src.StartDateCalculation,
                EndDateCalculation = src.EndDateCalculation,
                ClosingItems = src.ClosingItems?.Select(c => c.ToModel()).ToList()
            };
        }

        public static Settlement ToDto(this SettlementModel src)
        {
            // Reverse of the Settlement ToModel with the same handling of null and empty
            // ClosingItems lists.
            if (src == null) return null;
            return new Settlement
            {
                StartDateCalculation = src.StartDateCalculation,
                EndDateCalculation = src.EndDateCalculation,
                ClosingItems = src.ClosingItems?.Select(c => c.ToDto()).ToList()
            };
        }

        // Metadata
        public static MetadataModel ToModel(this Metadata src)
        {
            // Copies the three reconciliation metadata fields by name, including Sha256 as it is;
            // nothing here computes or checks that hash.
            if (src == null) return null;
            return new MetadataModel
            {
                TotalPedidoAssociadoIfood = src.TotalPedidoAssociadoIfood,
                Sha256 = src.Sha256,
                TotalLinhas = src.TotalLinhas
            };
        }

        public static Metadata ToDto(this MetadataModel src)
        {
            // Reverse of the Metadata ToModel, copying the same three fields back.
            if (src == null) return null;
            return new Metadata
            {
                TotalPedidoAssociadoIfood = src.TotalPedidoAssociadoIfood,
                Sha256 = src.Sha256,
                TotalLinhas = src.TotalLinhas
            };
        }

        // ReconciliationResponse
        public static ReconciliationModel ToModel(this ReconciliationResponse src)
        {
            // A response without Metadata gives a model whose Metadata is null while DownloadPath
            // and CreatedAt are still copied. There is no matching ToDto.
            if (src == null) return null;
            return new ReconciliationModel
            {
                Metadata = src.Metadata?.ToModel(),
                DownloadPath = src.DownloadPath,
                CreatedAt = src.CreatedAt
            };
        }

        public static ListTransferModel ToModel(this ListTransferResponse src)
        {
            // Top of the deepest chain in this class: each settlement is converted with its
            // closing items, and each closing item with its account details, so one call converts
            // three nested levels.
            if (src == null) return null;
            return new ListTransferModel
            {
                BeginDate = src.BeginDate,
                EndDate = src.EndDate,
                Balance = src.Balance,
                MerchantId = src.MerchantId,
                Settlements = src.Settlements?.Select(s => s.ToModel()).ToList()
            };
        }

        public static ListTransferResponse ToDto(this ListTransferModel src)
        {
            // Reverse of the ListTransfer ToModel, walking the same settlement, closing item and
            // account details chain through the ToDto overloads.
            if (src == null) return null;
            return new ListTransferResponse
            {
                BeginDate = src.BeginDate,
                EndDate = src.EndDate,
                Balance = src.Balance,
                MerchantId = src.MerchantId,
                Settlements = src.Settlements?.Select(s => s.ToDto()).ToList()
            };
        }


        // Generate
        public static ReconciliationOnDemandGenerateModel ToModel(this ReconciliationOnDemandGenerateResponse src)
        {
            // Copies the three identifiers returned when an on-demand reconciliation is requested;
            // only the model direction exists.
            if (src == null) return null;
            return new ReconciliationOnDemandGenerateModel
            {
                Competence = src.Competence,
                MerchantId = src.MerchantId,
                RequestId = src.RequestId
            };
        }

        // Status
        public static ReconciliationOnDemandStatusModel ToModel(this ReconciliationOnDemandStatusResponse src)
        {
            // Copies the five status fields, FilePath included, as they are; no status value is
            // interpreted or checked here.
            if (src == null) return null;
            return new ReconciliationOnDemandStatusModel
            {
                Id = src.Id,
                Status = src.Status,
                MerchantId = src.MerchantId,
                Competence = src.Competence,
                FilePath = src.FilePath
            };
        }
    }
}
