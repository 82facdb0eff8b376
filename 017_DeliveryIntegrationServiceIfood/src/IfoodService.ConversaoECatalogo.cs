/*
 * Converts an iFood order into the local PedidoModel and wraps the iFood catalog and financial
 * clients in async methods. During conversion, _consumerDataService looks up the local customer,
 * address and payment method ids. Every public method first sets the shared token field from
 * TokenIfood and passes it to the client. Each then either deserializes the response content with
 * ContentToObject and maps the DTO to a domain model, or returns the raw content string. Calls
 * that create or edit products and items upload images first and put the returned path in
 * ImagePath. For item upserts, a non-200 response makes SalvarJsonEmArquivo write the request and
 * response bodies to disk.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Catalogo;
using DeliveryIntegration.Domain.Models.Financial;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Ifood.Mappers;
using DeliveryIntegration.Service.Ifood.Models.Catalog;
using DeliveryIntegration.Service.Ifood.Models.Financial;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using OrderType = DeliveryIntegration.Domain.Enumerators.OrderType;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class IfoodService : IFoodServiceBase, IIfoodService
    {
        /// <summary>
        /// Builds the order section by section from orderDetails, resolving local ids as it goes.
        /// Only one of DeliveryDetails, Takeout, Indoor or DineIn is filled, chosen by orderType.
        /// If any step throws, the catch block logs the serialized order details and rethrows, so
        /// no half-built model is returned.
        /// </summary>
        private PedidoModel ConverterPedidoIfoodEmPedidoConsumer(Domain.Models.Responses.NewEventsResponse newEvent, Domain.Models.Responses.OrderDetailsResponse orderDetails)
        {
            try
            {
                // ImportedAt is local machine time, not a value from iFood. CustomerObservations
                // starts empty rather than null.
                var pedidoModel = new PedidoModel
                {
                    Origin = (int)OrderOriginProvider.Ifood,
                    ExternalId = orderDetails.id,
                    DisplayId = orderDetails.displayId,
                    CreatedAt = orderDetails.createdAt,
                    ImportedAt = DateTime.Now,
                    PreparationStartDateTime = orderDetails.preparationStartDateTime,
                    ExtraInfo = orderDetails.extraInfo,
                    CustomerObservations = string.Empty
                };

                // rua and numero are filled only in the DELIVERY branch. The later customer lookup
                // reuses them, so other order types search for the customer with empty street and
                // number.
                var rua = string.Empty;
                var numero = string.Empty;

                // The match is exact and case-sensitive. An orderType matching none of the four
                // cases leaves OrderType at its default and fills no detail section.
                switch (orderDetails.orderType)
                {
                    case "DELIVERY":
                        var deliveryAddress = orderDetails.delivery.deliveryAddress;
                        // The street number is passed as a string to the customer search. The
                        // client id found here only feeds the address lookup below; the Customer
                        // section repeats the search with rua and numero.
                        var idClienteLista = _consumerDataService.PesquisaCliente((int)OrderOriginProvider.Ifood, orderDetails.customer.id, orderDetails.customer.documentNumber, orderDetails.customer.name, orderDetails.delivery.deliveryAddress.streetName, orderDetails.delivery.deliveryAddress.streetNumber.ToString());
                        var idclienteendereco = _consumerDataService.PesquisaClienteEndereco(idClienteLista, deliveryAddress.postalCode, deliveryAddress.streetName, deliveryAddress.streetNumber, deliveryAddress.complement);

                        rua = deliveryAddress.streetName;
                        numero = deliveryAddress.streetNumber;

                        pedidoModel.OrderType = OrderType.Delivery;
                        // CustomerAddressAlreadyExists is true exactly when
                        // PesquisaClienteEndereco returned a non-null id, so the flag and
                        // CustomerAddressId always agree. The coordinates are cast to decimal.
                        pedidoModel.DeliveryDetails = new Delivery
                        {
                            Mode = orderDetails.delivery.mode,
                            Description = orderDetails.delivery.description,
                            PickupCode = orderDetails.delivery.pickupCode,
                            DeliveredBy = orderDetails.delivery.deliveredBy,
                            DeliveryDateTime = orderDetails.delivery.deliveryDateTime,
                            DeliveryAddress = new DeliveryAddress
                            {
                                CustomerAddressAlreadyExists = idclienteendereco != null,
                                CustomerAddressId = idclienteendereco,
                                Reference = deliveryAddress.reference,
                                Country = deliveryAddress.country,
                                StreetName = deliveryAddress.streetName,
                                StreetNumber = deliveryAddress.streetNumber,
                                City = deliveryAddress.city,
                                PostalCode = deliveryAddress.postalCode,
                                Coordinates = new Coordinates
                                {
                                     Latitude = (decimal)deliveryAddress.coordinates.latitude,
                                     Longitude = (decimal)deliveryAddress.coordinates.longitude,
                                },
                                Neighborhood = deliveryAddress.neighborhood,
                                State = deliveryAddress.state,
                                Complement = deliveryAddress.complement
                            },
                            Observations = orderDetails.delivery.observations
                        };
                        break;

                    case "TAKEOUT":
                        // Takeout copies mode, time and observations; no customer or address
                        // lookup happens for this type.
                        pedidoModel.OrderType = OrderType.Takeout;
                        pedidoModel.Takeout = new Takeout
                        {
                            Mode = orderDetails.takeout.mode,
                            TakeoutDateTime = orderDetails.takeout.takeoutDateTime,
                            Observations = orderDetails.takeout.observations
                        };
                        break;

                    case "INDOOR":
                        // Indoor orders keep the table field as sent by iFood.
                        pedidoModel.OrderType = OrderType.Indoor;
                        pedidoModel.Indoor = new Indoor
                        {
                            Mode = orderDetails.indoor.mode,
                            DeliveryDateTime = orderDetails.indoor.deliveryDateTime,
                            Table = orderDetails.indoor.table,
                            Observations = orderDetails.indoor.observations
                        };
                        break;

                    case "DINE_IN":
                        // DineIn only carries the delivery time.
                        pedidoModel.OrderType = OrderType.DineIn;
                        pedidoModel.DineIn = new DineIn
                        {
                            DeliveryDateTime = orderDetails.dineIn.deliveryDateTime
                        };
                        break;
                }

                // SCHEDULED copies the start and end of the delivery window, and IMMEDIATE sets
                // Schedule to null explicitly. Any other value leaves Schedule as the object
                // initializer left it.
                switch (orderDetails.orderTiming)
                {
                    case "SCHEDULED":
                        pedidoModel.Schedule = new Schedule
                        {
                            DeliveryDateTimeStart = orderDetails.schedule.deliveryDateTimeStart,
                            DeliveryDateTimeEnd = orderDetails.schedule.deliveryDateTimeEnd
                        };
                        break;

                    case "IMMEDIATE":
                        pedidoModel.Schedule = null;
                        break;
                }

                pedidoModel.Merchant = new Merchant
                {
                    Id = orderDetails.merchant.id,
                    Name = orderDetails.merchant.name
                };

                // A Customer is attached only when the order has one and DeveVincularCliente
                // accepts it for this order type; otherwise Customer is not assigned. DocumentType
                // falls back to "CPF" when iFood sends none. Phone and Localizer become null when
                // the phone object is missing.
                if (orderDetails.customer != null &&
                    _consumerDataService.DeveVincularCliente(pedidoModel.OrderType, orderDetails.customer.id, orderDetails.customer.documentNumber))
                {
                    pedidoModel.Customer = new Customer
                    {
                        ExternalId = orderDetails.customer.id,
                        LocalId = _consumerDataService.PesquisaCliente((int)OrderOriginProvider.Ifood, orderDetails.customer.id, orderDetails.customer.documentNumber, orderDetails.customer.name, rua, numero),
                        Phone = orderDetails.customer.phone?.number,
                        Localizer = orderDetails.customer.phone?.localizer,
                        DocumentType = orderDetails.customer.documentType ?? "CPF",
                        DocumentNumber = orderDetails.customer.documentNumber,
                        Name = orderDetails.customer.name,
                        OrdersCountOnMerchant = orderDetails.customer.ordersCountOnMerchant,
                        Segmentation = orderDetails.customer.segmentation
                    };
                }

                // Methods starts as an empty list and is filled by the loop below. Pending is
                // converted to decimal.
                pedidoModel.Payments = new Payments
                {
                    Methods = new List<Method>(),
                    Pending = (decimal)orderDetails.payments.pending,
                    Prepaid = orderDetails.payments.prepaid
                };

                foreach (var method in orderDetails.payments.methods)
                {
                    // Card brand wins over wallet name. A method with no card but a wallet uses
                    // the wallet's name. With neither, the brand stays null. The same value goes
                    // to Card.Brand and to the payment method lookup.
                    var methodWallet = method.card?.brand;
                    if (methodWallet == null)
                    {
                        methodWallet = method.wallet?.name;
                    }

                    // Cash, Card and Transaction objects are created for every method, even when
                    // the source has no cash, card or transaction. Their inner fields are then
                    // null.
                    var paymentMethod = new Method
                    {
                        Description = method.method,
                        Prepaid = method.prepaid,
                        Currency = method.currency,
                        Type = method.type,
                        Value = (decimal)method.value,
                        Cash = new Cash { ChangeFor = (decimal?)method.cash?.changeFor },
                        Card = new Card { Brand = methodWallet },
                        Transaction = new Transaction
                        {
                            AuthorizationCode = method.transaction?.authorizationCode,
                            AcquirerDocument = method.transaction?.acquirerDocument
                        }
                    };

                    // The local payment method id depends on the method name, the brand or wallet
                    // from above, and whether type is exactly "ONLINE".
                    paymentMethod.LocalId = _consumerDataService.PesquisaMetodoPagamento(method.method, methodWallet, method.type == "ONLINE", OrderOriginProvider.Ifood);

                    pedidoModel.Payments.Methods.Add(paymentMethod);
                }

                pedidoModel.Items = new List<Item>();

                // One iFood item can map to several local items, so AddRange flattens them into a
                // single list in response order.
                foreach (var item in orderDetails.items)
                {
                    var produtosIfood = _consumerDataService.MapearItemIfood(item);
                    pedidoModel.Items.AddRange(produtosIfood);
                }

                 // Benefits is always a list, left empty when the response has none. Each benefit
                 // gets its own list of sponsorship values converted to decimal.
                 pedidoModel.Benefits = new List<Benefit>();
                if (orderDetails.benefits != null)
                {
                    foreach (var responseBeneficio in orderDetails.benefits)
                    {
                        var benefit = new Benefit
                        {
                            TargetId = responseBeneficio.targetId,
                            Target = responseBeneficio.target,
                            SponsorshipValues = new List<SponsorshipValue>(),
                            Value = responseBeneficio.value
                        };
                        foreach (var sponsorship in responseBeneficio.sponsorshipValues)
                        {
                            benefit.SponsorshipValues.Add(new SponsorshipValue
                            {
                                Name = sponsorship.name,
                                Value = (decimal)sponsorship.value
                            });
                        }

                        pedidoModel.Benefits.Add(benefit);
                    }
                }
                // All totals are converted to decimal. They are copied as sent and not recomputed
                // from items or payments.
                pedidoModel.Total = new Total
                {
                   Benefits = (decimal)orderDetails.total.benefits,
                   DeliveryFee = (decimal)orderDetails.total.deliveryFee,
                   OrderAmount = (decimal)orderDetails.total.orderAmount,
                   SubTotal = (decimal)orderDetails.total.subTotal,
                   AdditionalFees = (decimal)orderDetails.total.additionalFees
                };

                // Picking is set only when the order carries picking data.
                if (orderDetails.picking != null)
                {
                    pedidoModel.Picking = new Picking
                    {
                        Picker = orderDetails.picking.picker,
                        ReplacementOptions = orderDetails.picking.replacementOptions
                    };
                }

                // Unlike Benefits, AdditionalFees is left unassigned when the response has no fee
                // list, rather than set to an empty list.
                if (orderDetails.additionalFees != null)
                {
                    pedidoModel.AdditionalFees = new List<AdditionalFee>();
                    foreach (var fee in orderDetails.additionalFees)
                    {
                        pedidoModel.AdditionalFees.Add(new AdditionalFee
                        {
                             Type = fee.type,
                             Value = (decimal)fee.value
                        });
                    }
                }

                return pedidoModel;
            }
            catch (Exception ex)
            {
                // Logging the full serialized order details keeps the input that failed
                // conversion. The bare throw rethrows the original exception with its stack trace.
                _logger?.WriteError(ex, "Json original: " + orderDetails.SerializeToString(), null, nameof(ConverterPedidoIfoodEmPedidoConsumer));
                throw;
            }
        }

        /// <summary>
        /// The ?. yields null when the content deserializes to null. Otherwise every catalog DTO is
        /// mapped through CatalogMapper into a new list.
        /// </summary>
        public async Task<IList<GetCatalogModel>> ListCatalogs(string merchantId)
        {
            token = await TokenIfood();
            var catalogs = await _catalogIfoodService.ListCatalogs(token, merchantId);
            return catalogs
                .ContentToObject<IList<GetCatalogDto>>()?
                .Select(x => CatalogMapper.ToModel(x)).ToList();
        }

        /// <summary>
        /// Categories of one catalog are fetched and mapped the same way as catalogs, with a null
        /// result when nothing deserializes.
        /// </summary>
        public async Task<IList<GetCategoryModel>> ListCategories(string merchantId, string catalogId)
        {
            token = await TokenIfood();
            var categories = await _catalogIfoodService.ListCategories(token, merchantId, catalogId);
            return categories
                .ContentToObject<IList<GetCategoryDto>>()?
                .Select(x => CatalogMapper.ToGetCategoryModel(x)).ToList();
        }

        /// <summary>
        /// A single category is mapped with the ToGetCategoryModel extension; null content gives
        /// null.
        /// </summary>
        public async Task<GetCategoryModel> GetCategory(string merchantId, string catalogId, string categoryId)
        {
            token = await TokenIfood();
            var category = await _catalogIfoodService.GetCategory(token, merchantId, catalogId, categoryId);
            return category
                .ContentToObject<GetCategoryDto>()?
                .ToGetCategoryModel();
        }

        /// <summary>
        /// Items are listed by merchant and category only; no catalog id is sent.
        /// </summary>
        public async Task<GetCategoryItemsModel> ListItensByCategories(string merchantId, string categoryId)
        {
            token = await TokenIfood();
            var itens = await _catalogIfoodService.ListItemsByCategory(token, merchantId, categoryId);
            return itens
                .ContentToObject<GetCategoryItemsDto>()?
                .ToModel();
        }

        /// <summary>
        /// limit and page are passed straight to the client for paging, with no checks here.
        /// </summary>
        public async Task<ProductListModel> ListProducts(string merchantId, int limit, int page)
        {
            token = await TokenIfood();
            var products = await _catalogIfoodService.ListProducts(token, merchantId, limit, page);
            return products
                .ContentToObject<ProductListDto>()?
                .ToModel();
        }

        /// <summary>
        /// The response is deserialized directly into PostProductModel, with no DTO or mapper in
        /// between.
        /// </summary>
        public async Task<PostProductModel> GetProductById(string merchantId, string productId)
        {
            token = await TokenIfood();
            var product = await _catalogIfoodService.GetProductById(token, merchantId, productId);
            return product.ContentToObject<PostProductModel>();
        }

        public async Task<IList<OptionGroupModel>> ListOptionGroups(string merchantId)
        {
            token = await TokenIfood();
            var optionGroups = await _catalogIfoodService.ListOptionGroups(token, merchantId);
            return optionGroups
                .ContentToObject<IList<GetOptionGroupDto>>()?
                .Select(x => CatalogMapper.ToOptionGroupModel(x)).ToList();
        }

        /// <summary>
        /// The image at product.ImagePath is always uploaded first, and the caller's product object
        /// is changed to hold the path iFood returns. That path is what the mapped DTO sends.
        /// </summary>
        public async Task<PostProductModel> CreateProduct(string merchantId, PostProductModel product)
        {
            token = await TokenIfood();
            var imageDto = (await _catalogIfoodService.UploadImage(token, merchantId, product.ImagePath)).ContentToObject<PostImageUploadDto>(true);
            product.ImagePath = imageDto.imagePath;

            // An empty or null AdditionalInformation is replaced with "Info" before mapping;
            // EditProduct applies no such default.
            if (string.IsNullOrEmpty(product.AdditionalInformation))
            {
                product.AdditionalInformation = "Info";
            }

            var dto = CatalogMapper.ToPostProductDto(product);
            var createProduct = (await _catalogIfoodService.CreateProduct(token, merchantId, dto)).ContentToObject<PostProductDto>(true);
            return createProduct?.ToModel();
        }

        /// <summary>
        /// Like CreateProduct, this always uploads the image and overwrites product.ImagePath
        /// before building the PUT DTO. The response is read into PutProductDto without the extra
        /// true argument.
        /// </summary>
        public async Task<PostProductModel> EditProduct(string merchantId, string productId, PostProductModel product)
        {
            token = await TokenIfood();
            var imageDto = (await _catalogIfoodService.UploadImage(token, merchantId, product.ImagePath)).ContentToObject<PostImageUploadDto>(true);
            product.ImagePath = imageDto.imagePath;

            var dto = CatalogMapper.ToPutProductDto(product);
            var editProduct = (await _catalogIfoodService.EditProduct(token, merchantId, productId, dto)).ContentToObject<PutProductDto>();
            return editProduct?.ToModel();
        }

        /// <summary>
        /// The delete methods return the raw response body as a string, with no status check or
        /// deserialization.
        /// </summary>
        public async Task<string> DeleteCategory(string merchantId, string categoryId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.DeleteCategory(token, merchantId, categoryId);
            return result.Content;
        }

        public async Task<string> DeleteItem(string merchantId, string categoryId, string productId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.DeleteItem(token, merchantId, categoryId, productId);
            return result.Content;
        }

        public async Task<string> DeleteProduct(string merchantId, string productId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.DeleteProduct(token, merchantId, productId);
            return result.Content;
        }

        public async Task<string> DeleteOptionGroup(string merchantId, string optionGroupId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.DeleteOptionGroup(token, merchantId, optionGroupId);
            return result.Content;
        }

        public async Task<string> DeleteOption(string merchantId, string optionGroupId, string productId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.DeleteOption(token, merchantId, optionGroupId, productId);
            return result.Content;
        }

        /// <summary>
        /// The same CatalogMapper.ToDto overload serves both create and edit of a category.
        /// </summary>
        public async Task<PostCategoryModel> CreateCategory(string merchantId, string catalogId, PostCategoryModel category)
        {
            token = await TokenIfood();
            var dto = CatalogMapper.ToDto(category);
            var createCategory = (await _catalogIfoodService.CreateCategory(token, merchantId, catalogId, dto)).ContentToObject<PostCategoryDto>(true);
            return createCategory?.ToModel();
        }

        /// <summary>
        /// The edit sends the category to the given categoryId and maps the returned
        /// PostCategoryDto back, or returns null if nothing deserializes.
        /// </summary>
        public async Task<PostCategoryModel> EditCategory(string merchantId, string catalogId, string categoryId, PostCategoryModel category)
        {
            token = await TokenIfood();
            var dto = CatalogMapper.ToDto(category);
            var editCategory = (await _catalogIfoodService.EditCategory(token, merchantId, catalogId, categoryId, dto)).ContentToObject<PostCategoryDto>();
            return editCategory?.ToModel();
        }

        /// <summary>
        /// Uploads large product and option images, sends the full item in one call, and returns
        /// the mapped response. On a non-200 status it also writes the request and response to disk
        /// for inspection.
        /// </summary>
        public async Task<FullItemModel> CreateOrUpdateAnItem(string merchantId, FullItemModel fullItem)
        {
            token = await TokenIfood();


            if (fullItem.Products != null)
            {
                foreach (var produto in fullItem.Products)
                {
                    // Only ImagePath values longer than 120 characters are uploaded and replaced.
                    // A 200-character value is uploaded; a 60-character value is sent unchanged.
                    // The same rule applies to options below.
                    if (!string.IsNullOrEmpty(produto.ImagePath) && produto.ImagePath.Length > 120)
                    {
                        var imageDto = (await _catalogIfoodService.UploadImage(token, merchantId, produto.ImagePath)).ContentToObject<PostImageUploadDto>(true);
                        produto.ImagePath = imageDto.imagePath;
                    }
                }
            }

            if (fullItem.Options != null)
            {
                foreach (var option in fullItem.Options)
                {
                    if (!string.IsNullOrEmpty(option.ImagePath) && option.ImagePath.Length > 120)
                    {
                        var imageDto = (await _catalogIfoodService.UploadImage(token, merchantId, option.ImagePath)).ContentToObject<PostImageUploadDto>(true);
                        option.ImagePath = imageDto.imagePath;
                    }
                }
            }

            var productDto = CatalogMapper.ToDto(fullItem);

            // The request is serialized before the call so the exact body sent is still available
            // if the response is not 200.
            var strContentRequest = productDto.SerializeToString(true);

            // nomeProduto is used only to name the saved files. For type exactly "PIZZA" it takes
            // the first TOPPING option group, that group's first option id, and the name of the
            // option with that id ("" if the name is null). Any other type uses the first
            // product's name.
            var nomeProduto = fullItem.Item.Type.Equals("PIZZA") ? fullItem.Options.Where(c => c.Id == fullItem.OptionGroups.Where(a => a.OptionGroupType == "TOPPING").FirstOrDefault().OptionIds.FirstOrDefault()).FirstOrDefault().Name ?? "" : fullItem.Products[0].Name;

            // The case-insensitive pattern removes every character except digits, letters a to z,
            // the listed accented vowels, ç and whitespace. For example, "X-Tudo (G)" becomes
            // "XTudo G", which keeps the file name free of path characters.
            Regex regex = new Regex(@"(?i)[^0-9a-záéíóúàèìòùâêîôûãõç\s]");
            nomeProduto = regex.Replace(nomeProduto, "");

            var createProduct = await _catalogIfoodService.CreateOrUpdateAnItem(token, merchantId, productDto);

            // On failure, the files are named "<name>-envio.json" and "<name>-retorno.json", so a
            // later failure for the same name overwrites them. The response is deserialized and
            // returned whatever the status.
            if (createProduct.StatusCode != 200)
            {
                SalvarJsonEmArquivo(strContentRequest, nomeProduto + "-envio");
                SalvarJsonEmArquivo(createProduct.Content, nomeProduto + "-retorno");
            }
            return createProduct.ContentToObject<FullItemDto>()?.ToModel();
        }

        /// <summary>
        /// The flat view of one item, mapped to FullItemModel.
        /// </summary>
        public async Task<FullItemModel> GetItemFlat(string merchantId, string itemId)
        {
            token = await TokenIfood();
            var item = await _catalogIfoodService.GetItemFlat(token, merchantId, itemId);

            // A 404 means the item does not exist and becomes null instead of being deserialized.
            // Other statuses go on to deserialization.
            if (item.StatusCode == (int)HttpStatusCode.NotFound)
            {
                return null;
            }

            return item.ContentToObject<FullItemDto>()?.ToModel();
        }

        /// <summary>
        /// The stock response is deserialized as a string rather than read as raw content.
        /// </summary>
        public async Task<string> GetTheStockOfProductForGivenOwnerId(string merchantId, string productId)
        {
            token = await TokenIfood();
            var stockProduct = await _catalogIfoodService.GetTheStockOfProductForGivenOwnerId(token, merchantId, productId);
            return stockProduct.ContentToObject<string>();
        }

        /// <summary>
        /// Returns the raw response body describing the merchant's catalog version.
        /// </summary>
        public async Task<string> CheckVersion(string merchantId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.CheckVersion(token, merchantId);
            return result.Content;
        }
            /// <summary>
            /// Progress of a batch operation is read into BatchFollowUpDto and mapped, or null when
            /// nothing deserializes.
            /// </summary>
            public async Task<BatchFollowUpModel> ListBatchOperationResults(string merchantId, string batchId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.ListBatchOperationResults(token, merchantId, batchId);
            return result.ContentToObject<BatchFollowUpDto>()?.ToModel();
        }

        /// <summary>
        /// The upgrade and downgrade calls both answer with a batch follow-up, mapped the same way
        /// as ListBatchOperationResults.
        /// </summary>
        public async Task<BatchFollowUpModel> UpgradeCatalogVersionToV2(string merchantId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.UpgradeCatalogVersionToV2(token, merchantId);
            return result.ContentToObject<BatchFollowUpDto>()?.ToModel();
        }

        public async Task<BatchFollowUpModel> DowngradeCatalogVersionToV1(string merchantId)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.DowngradeCatalogVersionToV1(token, merchantId);
            return result.ContentToObject<BatchFollowUpDto>()?.ToModel();
        }

        /// <summary>
        /// The model is converted with ToDto before sending, and the raw response body is returned.
        /// </summary>
        public async Task<string> EditTheTheExternalCodeOfItemAndItsExtensions(string merchantId, string itemId, PatchItemExternalCodeModel item)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.EditTheTheExternalCodeOfItemAndItsExtensions(token, merchantId, itemId, item.ToDto());
            return result.Content;
        }

        /// <summary>
        /// Same flow as the item external code edit, but for options, with no item id in the call.
        /// </summary>
        public async Task<string> UpdateOptionExternalCode(string merchantId, PatchOptionExternalCodeModel option)
        {
            token = await TokenIfood();
            var result = await _catalogIfoodService.UpdateOptionExternalCode(token, merchantId, option.ToDto());
            return result.Content;
        }

        /// <summary>
        /// All date and period filters are passed through as strings unchanged. Each sale response
        /// is mapped into a new list, or null is returned when nothing deserializes.
        /// </summary>
        public async Task<IList<ExternalConciliationSaleModel>> GetSalesByMerchant(string merchantId, string periodId, string beginLastProcessingDate, string endLastProcessingDate, string beginOrderDate, string endOrderDate)
        {
            token = await TokenIfood();
            var result = await _financialIfoodService.GetSalesByMerchant(token, merchantId, periodId, beginLastProcessingDate, endLastProcessingDate, beginOrderDate, endOrderDate);
            return result.ContentToObject<List<ExternalConciliationSaleResponse>>()?.Select(s => s.ToModel()).ToList();
        }

        /// <summary>
        /// Settlement filters are passed through unchanged; the transfer list is mapped as a whole.
        /// </summary>
        public async Task<ListTransferModel> GetSettlementsByMerchant(string merchantId, string beginPaymentDate, string endPaymentDate, string beginCalculationDate, string endCalculationDate)
        {
            token = await TokenIfood();
            var result = await _financialIfoodService.GetSettlementsByMerchant(token, merchantId, beginPaymentDate, endPaymentDate, beginCalculationDate, endCalculationDate);
            return result.ContentToObject<ListTransferResponse>()?.ToModel();
        }
            /// <summary>
        /// Grava o conteúdo em "nome.json" na pasta do programa, para conferência; uma falha ao gravar só é registrada.
        /// </summary>
        private void SalvarJsonEmArquivo(string conteudo, string nome)
        {
            try
            {
                // A null content is written as an empty file. WriteAllText replaces any existing
                // file of the same name in the base directory.
                System.IO.File.WriteAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nome + ".json"), conteudo ?? string.Empty);
            }
            catch (Exception ex)
            {
                // Because the exception is only logged, a failed write never interrupts
                // CreateOrUpdateAnItem.
                _logger?.WriteException(ex);
            }
        }
    }
}
