/*
 * Wraps the marketplace's dispute, merchant, review and shipping endpoints for the integration
 * service, turning local models into request objects and reply content into local models. Nearly
 * every method first fetches a token with TokenIfood and passes it to the injected client
 * (_handshakeIfoodService, _merchantIfoodService, _reviewIfoodService or _shippingIfoodService),
 * then reads the reply with ContentToObject and maps it with ToModel or by hand. Several methods
 * store the token in the shared token member, while others keep it in a local variable.
 * ObterStatusLojaAsync keeps _lojaSemMerchantRegistrada across calls so that a missing store id is
 * logged once and not on every poll. Evidence downloads write image files into a per-order folder
 * under the user's local application data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Handshake;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Ifood.Models.Handshake;
using DeliveryIntegration.Service.Ifood.Models.Request;
using DeliveryIntegration.Service.Ifood.Models.Response;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Interfaces.Services.Auxiliar;
using DeliveryIntegration.Infra.CrossCutting.Utils;
using DeliveryIntegration.Service.Ifood.Mappers;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class IfoodService
    {
        #region Handshake

        /// <summary>
        /// Sends the merchant's rejection of a dispute with the given reason. The response is read
        /// with ContentToObject, which throws on an error reply, so it is handled as an error and is not mapped
        /// as a created result.
        /// </summary>
        public async Task<HandshakePlatformCreatedModel> RejeitarDisputa(IntegrationServiceParametersHandshake integrationServiceParameters, 
            HandshakePlatformRejectModel handshakePlatformRejectModel)
        {
            token = await TokenIfood();

            // Only the reason is copied into the request; the dispute itself is identified by
            // DisputeId from the parameters.
            var handshakePlatformRejectRequest = new HandshakePlatformRejectRequest();
            handshakePlatformRejectRequest.Reason = handshakePlatformRejectModel.Reason;

            var rejectResult = await _handshakeIfoodService.RejectaHandshakeDispute(token, integrationServiceParameters.DisputeId,
                handshakePlatformRejectRequest);

            var handshakePlatformCreated = rejectResult.ContentToObject<HandshakePlatformCreated>(withDefaultOptions: true);

            return handshakePlatformCreated.ToModel();
        }

        /// <summary>
        /// Accepts the dispute given by DisputeId. Unlike the reject and proposal calls it sends no
        /// body, and the created-handshake reply is mapped through ToModel just as theirs is.
        /// </summary>
        public async Task<HandshakePlatformCreatedModel> AceitarDisputa(IntegrationServiceParametersHandshake integrationServiceParameters)
        {
            token = await TokenIfood();

            var acceptResult = await _handshakeIfoodService.RequestToAacceptaDispute(token, integrationServiceParameters.DisputeId);

            var handshakePlatformCreated = acceptResult.ContentToObject<HandshakePlatformCreated>(withDefaultOptions: true);

            return handshakePlatformCreated.ToModel();
        }

        /// <summary>
        /// Sends a counter-proposal for a dispute. The call is addressed by both DisputeId and
        /// AlternativeId, so both must be set in the parameters, and the model's Metadata must not
        /// be null because it is read before either branch.
        /// </summary>
        public async Task<HandshakePlatformCreatedModel> EnviarUmaProposta(
            IntegrationServiceParametersHandshake integrationServiceParameters,
            HandshakePlatformAlternativeModel handshakePlatformAlternativeModel)
        {
            token = await TokenIfood();


            var handshakePlatformRejectRequest = new HandshakePlatformAlternativeRequest();
            handshakePlatformRejectRequest.Type = handshakePlatformAlternativeModel.Type;
            // The metadata carries either extra time or a money amount, never both. A model with
            // Amount null and AdditionalTimeInMinutes 15 sends only the time and its reason; a
            // model with Amount set sends only Currency and Value, and any time fields it holds
            // are dropped.
            if (handshakePlatformAlternativeModel.Metadata.Amount == null)
            {
                handshakePlatformRejectRequest.Metadata = new HandshakePlatformAlternativeMetadata
                {
                    AdditionalTimeInMinutes = handshakePlatformAlternativeModel.Metadata.AdditionalTimeInMinutes,
                    AdditionalTimeReason = handshakePlatformAlternativeModel.Metadata.AdditionalTimeReason
                };
            }
            else
            {
                handshakePlatformRejectRequest.Metadata = new HandshakePlatformAlternativeMetadata
                {
                    Amount = new HandshakePlatformAlternativeAmount
                    {
                        Currency = handshakePlatformAlternativeModel.Metadata.Amount.Currency,
                        Value = handshakePlatformAlternativeModel.Metadata.Amount.Value
                    }
                };
            }


            // The request object named handshakePlatformRejectRequest here is the alternative
            // request built above, not a rejection.
            var requestToSendResult = await _handshakeIfoodService.RequestToSendaProposal(token, integrationServiceParameters.DisputeId,
                integrationServiceParameters.AlternativeId, handshakePlatformRejectRequest);

            var handshakePlatformCreated = requestToSendResult.ContentToObject<HandshakePlatformCreated>(withDefaultOptions: true);

            return handshakePlatformCreated.ToModel();
        }

        /// <summary>
        /// Saves each evidence image of a dispute into a folder named by orderIntegrationId and
        /// returns true once the loop ends. Images that fail to download or to save are logged and
        /// skipped, so true does not mean every file was written.
        /// </summary>
        public async Task<bool> DownloadEvidencias(HandshakeDisputeModel handshakeDisputeModel,
            int orderIntegrationId,
            string externalId)
        {
            // The folder is built from the LOCALAPPDATA environment variable plus fixed subfolders
            // and the order id, e.g. order 42 ends in \evidences\42.
            var folderEvidence = $@"{Environment.GetEnvironmentVariable("LOCALAPPDATA")}\CALVONO Tecnologia\evidences\{orderIntegrationId}";
            // The folder is created before the metadata check, so it exists even when the dispute
            // has no evidence; CreateDirectory does nothing if it is already there.
            Directory.CreateDirectory(folderEvidence);

            // No metadata means nothing to download, which counts as success.
            if (handshakeDisputeModel.MetadataModel == null)
            {
                return true;
            }

            // The token is fetched once and reused for every image in the loop.
            token = await TokenIfood();


            // A null evidence list is treated as empty, so the loop simply does not run.
            foreach (var itemEvidence in handshakeDisputeModel.MetadataModel.EvidencesModel?? new List<MediaModel>())
            {
                // Each image has its own try block so one failure does not stop the remaining
                // downloads.
                try
                {
                    // The image is fetched before its file name is worked out, so a download error
                    // skips the item without touching the disk.
                    var imageToBytes = await _handshakeIfoodService.GetImageEvidenceAsByte(token, externalId, itemEvidence.ImageId, itemEvidence.ContentType, itemEvidence.Url);
                    var imageId = itemEvidence.ImageId;
                    // When a Url is present its last path segment replaces ImageId as the file
                    // name, e.g. a Url ending in /media/abc123 gives abc123.
                    if (!string.IsNullOrEmpty(itemEvidence.Url))
                    {
                        imageId = itemEvidence.Url.Split('/').Last();
                    }

                    // The extension is the part after the first slash of the content type, so
                    // image/png gives png. A content type without a slash throws here and the item
                    // is logged and skipped; a null content type leaves the extension null and the
                    // name ends in a bare dot.
                    var extension = itemEvidence.ContentType?.Split('/')[1] ;
                    var imagName = imageId + '.' + extension;
                    // The base path ends with a separator so the prefix test below also rejects
                    // sibling folders, e.g. a file resolving into evidences\420 does not pass for
                    // the folder evidences\42.
                    var basePath = Path.GetFullPath(folderEvidence).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    // GetFullPath resolves any .. segments in the name, so a name such as ..\x.png
                    // resolves outside the folder and fails the check that follows.
                    var filePath = Path.GetFullPath(Path.Combine(folderEvidence, imagName));
                    // Files whose resolved path leaves the evidence folder are logged as alerts
                    // and not written; the comparison ignores case.
                    if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        _logger?.WriteAlert($"[IfoodService.DownloadEvidencias] Nome de arquivo de evidência inválido: {imagName}");
                        continue;
                    }
                    // WriteAllBytes overwrites a file of the same name, so downloading the same
                    // evidence again replaces it.
                    File.WriteAllBytes(filePath, imageToBytes);
                }
                catch (Exception e)
                {
                    // Logging is null-conditional, so with no logger the error is dropped silently
                    // and the loop continues.
                    _logger?.WriteException(e);
                }
            }

            return true;
        }

        #endregion

        #region Repositories
        /// <summary>
        /// These getters hand out the injected repositories unchanged, for callers that need direct
        /// access to the cancellation, order integration and hub configuration stores.
        /// </summary>
        public IOrderIntegrationCancellationRepositorio GetOrderIntegrationCancellationRepositorio => _orderIntegrationCancellationRepositorio;
        public IOrderIntegrationRepositorio GetOrderIntegrationRepositorio => _orderIntegrationRepositorio;
        public IDeliveryHubConfigRepositorio GetDeliveryHubConfigRepositorio => _deliveryHubConfigRepositorio;

        #endregion

        #region Loja/MerchantId
        
        /// <summary>
        /// Retorna a lista de lojas que o token consegue acessar
        /// </summary>
        /// <returns></returns>
        public async Task<List<LojaModel>> ObterLojas()
        {
            _appSettingsService.Ler(4);
            // The token here is a local variable, so the shared token member is not updated by
            // this call.
            var token = await TokenIfood();
            var merchantsResult = await _merchantIfoodService.ListMerchants(token);

            // A reply that deserializes to null yields null, not an empty list, so callers must
            // check for null.
            var lojasResponse = merchantsResult.ContentToObject<List<MerchantsResponse>>();

            if (lojasResponse == null)
            {
                return null;
            }

            // Each merchant becomes a LojaModel with its id and a name stripped of accents and
            // then of special characters.
            return lojasResponse.Select(x =>
                new LojaModel
                {
                    Nome = x.name.RemoverAcentuacao().RemoveSpecialCharacters(),
                    Id = x.id
                }).ToList();
        }

        /// <summary>
        /// Retorna loja pelo merchantId
        /// </summary>
        /// <returns></returns>
        public async Task<LojaModel> ObterLoja(string merchantId)
        {
            // Fetches a single merchant by the id given, again keeping the token local.
            var token = await TokenIfood();
            var service = _merchantIfoodService;
            var responseLoja = await service.GetMerchant(token, merchantId);

            var lojaResponse = responseLoja.ContentToObject<MerchantsResponse>();

            // No content in the reply gives null rather than an empty store.
            if (lojaResponse == null)
                return null;

            // The name is passed through null-conditionally, so a merchant without a name yields a
            // null Nome instead of an exception.
            return new LojaModel
            {
                Id = lojaResponse.id,
                Nome = lojaResponse.name?.RemoverAcentuacao()?.RemoveSpecialCharacters(),
                Tipo = lojaResponse.type
            };
        }
        #endregion

        #region Status Loja

        /// <summary>
        /// Lê o status operacional da(s) loja(s) iFood configurada(s) na integração
        /// (disponibilidade, interrupções agendadas, alertas de qualidade etc.).
        /// </summary>
        /// <returns>Lista de status da loja.</returns>
        public async Task<ListResponse<LojaStatusModel>> ObterStatusLojaAsync()
        {
            try
            {
                // Settings are read on every call, so a store id added to the configuration is
                // picked up at the next poll without a restart.
                var appSettingsModel = _appSettingsService.Ler(4);
                // Only one store is queried: the id that MerchantUtils.GetFirstId takes from the
                // configured list.
                var merchantId = MerchantUtils.GetFirstId(appSettingsModel.IfoodConfig?.MerchantsIds);

                if (string.IsNullOrWhiteSpace(merchantId))
                {
                    var mensagem = "Loja iFood não configurada: identificador da loja ausente na configuração da integração.";
                    // The flag makes the alert fire only on the first call that finds no id; later
                    // calls still return the failure response but do not log again.
                    if (!_lojaSemMerchantRegistrada)
                    {
                        _lojaSemMerchantRegistrada = true;
                        _logger?.WriteAlert($"[IfoodService.ObterStatusLojaAsync] {mensagem}");
                    }
                    return new ListResponse<LojaStatusModel>(false, mensagem);
                }
                // Clearing the flag once an id is present means that if the id is later removed,
                // the alert is logged again.
                _lojaSemMerchantRegistrada = false;

                var service = _merchantIfoodService;
                string token = await TokenIfood();
                var result = await service.GetMerchantStatus(token, merchantId);

                var nServiceStatus = result.ContentToObject<List<MerchantStatusResponse>>();

                // A null body is reported as a failed response with a message, not thrown, so
                // callers polling the status get a result either way.
                if (nServiceStatus == null)
                {
                    var msg = "Não foi possível obter o status da loja no iFood: resposta sem conteúdo.";
                    _logger?.WriteError($"[IfoodService.ObterStatusLojaAsync] {msg}");
                    return new ListResponse<LojaStatusModel>(false, msg);
                }

                var lojasStatus = new List<LojaStatusModel>();

                foreach (var merchantStatusResponse in nServiceStatus)
                {
                    // Marketplace states are mapped to local ones. Any state other than OK,
                    // WARNING or CLOSED, including null, becomes Erro.
                    var status = merchantStatusResponse.state switch
                    {
                        "OK" => MerchantStatus.Ok,
                        "WARNING" => MerchantStatus.Aviso,
                        "CLOSED" => MerchantStatus.Fechado,
                        _ => MerchantStatus.Erro,
                    };

                   
                    var validacoes = new List<LojaStatusModel.Validacao>();
                    // A status with no validations produces an empty list instead of failing.
                    foreach (var item in merchantStatusResponse.validations ?? Enumerable.Empty<Validation>())
                    {
                        validacoes.Add(new LojaStatusModel.Validacao()
                        {
                            
                            Id = item.id,
                            Codigo =  item.code,
                            Status = item.state,
                            Mensagem = new LojaStatusModel.Message()
                            {
                                Titulo = item.message?.title,
                                Subtitulo = item.message?.subtitle,
                                Descricao = item.message?.description
                            }

                        });
                    }
                    // One LojaStatusModel is added per status entry in the reply, so a store with
                    // several operations or channels yields several items.
                    lojasStatus.Add(new LojaStatusModel
                    {
                        Operacao = merchantStatusResponse.operation,
                        CanalVenda = merchantStatusResponse.salesChannel,
                        Acessivel = merchantStatusResponse.available,
                        Status = status,
                        Mensagem = new LojaStatusModel.Message()
                        {
                            Titulo = merchantStatusResponse.message?.title,
                            Subtitulo = merchantStatusResponse.message?.subtitle,
                            Descricao = merchantStatusResponse.message?.description
                        },
                        Validacoes = validacoes
                    });
                }
                
                return new ListResponse<LojaStatusModel>(lojasStatus);
            }
            catch (Exception e)
            {
                // Any exception, including token or HTTP errors, is logged and returned inside the
                // response rather than rethrown, unlike the review and delivery methods below.
                _logger?.WriteException(e);
                return new ListResponse<LojaStatusModel>(e);
            }
        }
        #endregion

        #region Interrpão

        /// <summary>
        /// Lista todas as interrupções
        /// </summary>
        /// <returns></returns>
        public async Task<IList<MerchantInterruptionModel>> ListarInterrupcoes(string merchantId)
        {
            // Lists the interruptions of the merchant passed in, not of the configured one.
            token = await TokenIfood();

            var result = await _merchantIfoodService.ListMerchantsInterruptions(token,merchantId);

            var interruptions = result.ContentToObject<IList<MerchantInterruptionResponse>>();

            // Each response item is mapped through ToModel; if the reply deserializes to null the
            // method returns null, not an empty list.
            return interruptions?.Select(x => x.ToModel()).ToList();
        }

        /// <summary>
        /// Cria uma nova interrução no período indicado
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public async Task<MerchantInterruptionModel> CriarInterrupcao(string merchantId, string description, DateTime start, DateTime end)
        {
            // Creates an interruption from start to end for the given merchant; the dates go to
            // the client exactly as passed.
            token = await TokenIfood();

            var createInterrupttionResult = await _merchantIfoodService.CreateAnInterruption(token, merchantId, description, start, end);

            // ContentToObject makes an error reply surface as an error instead of being
            // mapped into an interruption.
            var createInterruptionResult = createInterrupttionResult.ContentToObject<MerchantInterruptionResponse>(withDefaultOptions: true);

            return createInterruptionResult.ToModel();
        }
        
        /// <summary>
        /// Exclui a interrução pelo Id
        /// </summary>
        /// <param name="merchantId"></param>
        /// <param name="interruptionId"></param>
        /// <returns></returns>
        public async Task<bool> ExcluirInterrupcao(string merchantId, string interruptionId)
        {
            // Success comes only from the result's Success flag; the reply body is not read.
            token = await TokenIfood();

            var deleteInterruptionResult = await _merchantIfoodService.DeleteAnInterruptionAsync(token, merchantId, interruptionId);

            return deleteInterruptionResult.Success;
        }

        #endregion
        
        #region Horarios 
        /// <summary>
        /// Lista os horários de funcionamento de uma loja
        /// </summary>
        /// <returns></returns>
        public async Task<GetOpeningHoursModel> ListarHorariosDeAbertura(string merchantId)
        {
            // Reads the opening hours of the given merchant and maps them with ToModel without a
            // null check on the deserialized reply.
            token = await TokenIfood();

            var getOpeningHoursResult =
                await _merchantIfoodService.GetOpeningHours(token, merchantId);

            var getOpeningHoursResponse = getOpeningHoursResult.ContentToObject<GetOpeningHours>();

            return getOpeningHoursResponse.ToModel();
        }

        /// <summary>
        /// Cria horários de funcionamento  para uma loja
        /// </summary>
        /// <returns></returns>
        public async Task<PutOpeningHoursModel> CriarHorariosDeAbertura(string merchantId, 
            PutOpeningHoursModel putOpeningHours)
        {
            token = await TokenIfood();

            // The local schedule model is converted with ToDto before sending, and the reply is
            // mapped back into the same model type.
            var putOpeningHoursRequest = putOpeningHours.ToDto();

            var putOpeningHoursResult = await _merchantIfoodService.CreateAnOpeningHours(token, merchantId,
                putOpeningHoursRequest);

            var putOpeningHoursResponse = putOpeningHoursResult.ContentToObject<PutOpeningHours>();

            return putOpeningHoursResponse.ToModel();
        } 
        #endregion

        #region Avaliação

        /// <summary>
        /// Obtém Avaliações por janela de tempo
        /// </summary>
        /// <param name="paginaAtual"></param>
        /// <param name="itensPorPagina"></param>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <returns></returns>
        public async Task<Domain.Models.Reviews.AvaliacoesModel> ObterAvaliacoes(int paginaAtual, int itensPorPagina, DateTime dataInicial, DateTime dataFinal, string merchantId)
        {

            try
            {
                // Review queries take the merchant id as a parameter here, while the other review
                // methods use MerchantId().
                var service = _reviewIfoodService;
                var token = await TokenIfood();
                // Paging and the date window are passed through as given; the page and size values
                // are not checked here.
                var responseReviews = await service.GetReviews(token, merchantId, paginaAtual, itensPorPagina, dataInicial, dataFinal);

                var reviews = responseReviews.ContentToObject<DeliveryIntegration.Service.Ifood.Models.Reviews.Reviews>();

                return reviews.ToModel();
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                // Errors are logged and then rethrown with throw; so the caller sees the original
                // exception and stack trace.
                throw;
            }
        }

        /// <summary>
        /// Obtém Avalização por Id
        /// </summary>
        /// <param name="idAvaliacao"></param>
        /// <returns></returns>
        public async Task<Domain.Models.Reviews.AvaliacaoModel> ObterDetalheAvaliacao(string idAvaliacao)
        {
            
            try
            {
                var service = _reviewIfoodService;
                var token = await TokenIfood();
                // The review is looked up under the merchant id returned by MerchantId(), so a
                // review of another store cannot be fetched through this method.
                var responseReviews = await service.GetReview(token, MerchantId(),idAvaliacao);

                var review = responseReviews.ContentToObject<DeliveryIntegration.Service.Ifood.Models.Reviews.Review>();

                return review.ToModel();
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Obtém Resumo de avaliações
        /// </summary>
        /// <returns></returns>
        public async Task<Domain.Models.Reviews.ResumoAvaliacoesModel> ObterResumoAvaliacoes()
        {
            
            try
            {
                var service = _reviewIfoodService;
                var token = await TokenIfood();
                // The summary covers the store given by MerchantId(); there is no window or
                // paging.
                var sumaryResult = await service.GetSummary(token, MerchantId());

                var sumary = sumaryResult.ContentToObject<DeliveryIntegration.Service.Ifood.Models.Reviews.Summary>();

                return sumary.ToModel();
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Envia uma resposta para uma avaliação aberta.
        /// </summary>
        /// <param name="idAvaliacao"></param>
        /// <returns></returns>
        public async Task<Domain.Models.Reviews.RespostaAvaliacaoResponseModel> ResponderAvaliacao(string idAvaliacao, string resposta)
        {
            
            try
            {
                var service = _reviewIfoodService;
                var token = await TokenIfood();
                // The answer text is sent as is, wrapped in an AnswerRequest under the id of the
                // review being answered.
                var answerResponseResult = await service.PostAnswer(token, MerchantId(), idAvaliacao, new DeliveryIntegration.Service.Ifood.Models.Reviews.AnswerRequest {text = resposta} );

                var sumary = answerResponseResult.ContentToObject<DeliveryIntegration.Service.Ifood.Models.Reviews.AnswerResponse>(withDefaultOptions: true);

                return sumary.ToModel();
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }
        #endregion

        #region Liberação Delivery
        /// <summary>
        /// Consulta de disponibilidade de serviços de delivery para um ponto em determinado pedido IFood
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <returns></returns>
        public async Task<LiberacaoDeliveryModel> ObterLiberacaoDelivery(double latitude, double longitude)
        {
            // Queries delivery availability for a point given by coordinates under the merchant
            // from MerchantId() and maps the reply field by field into the local model.
            try
            {
                var service = _shippingIfoodService;
                var token = await TokenIfood();
                var deliveryAvailabilityResult = 
                    await service
                        .GetDeliveryAvailabilities(token, MerchantId(), latitude, longitude);

                var deliveryAvailability = 
                    deliveryAvailabilityResult
                        .ContentToObject<DeliveryAvailabilityResponse>();
                
                var liberacaoDeliveryModel = new LiberacaoDeliveryModel();
                
                // The quote, delivery time and payment method list must all be present in the
                // reply; if any is null a NullReferenceException is raised, logged below and
                // rethrown.
                liberacaoDeliveryModel.id = deliveryAvailability.id;
                liberacaoDeliveryModel.cotacao = new Cotacao()
                {
                    valorBruto = deliveryAvailability.quote.grossValue,
                    acrescimo = deliveryAvailability.quote.raise,
                    desconto = deliveryAvailability.quote.discount,
                    valorLiquido = deliveryAvailability.quote.netValue
                }; 
                liberacaoDeliveryModel.tempoDelivery = new TempoDelivery()
                {
                    min = deliveryAvailability.deliveryTime.min,
                    max = deliveryAvailability.deliveryTime.max
                };
                liberacaoDeliveryModel.distanciaEmMetros = deliveryAvailability.distance;
                liberacaoDeliveryModel.temPagamentoDisponivel = deliveryAvailability.hasPaymentMethods;

                // Each payment method is added to the model's formasPagamento list, keeping the
                // order of the reply.
                foreach (var item in deliveryAvailability.paymentMethods)
                    liberacaoDeliveryModel.formasPagamento.Add(new FormaPagamentoEntrega()
                    {
                        id = item.id,
                        bandeira = item.brand,
                        responsavel = item.liability,
                        tipoPagamento = item.paymentType,
                        metodo = item.method
                    });

                return liberacaoDeliveryModel;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Consulta de disponibilidade do serviço de entrega, sobrescrevendo a latitude e longitude de retirada
        /// </summary>
        /// <param name="localOrderId">E necessario esse order id para obter a lat e log de origem de retirada</param>
        /// <returns></returns>
        public async Task<LiberacaoDeliveryModel> ObterLiberacaoDelivery(int localOrderId)
        {
            try
            {
                //obtem o order integration
                var ordeIntegration = _orderIntegrationRepositorio.SelectPorPedido(localOrderId);

                if (ordeIntegration == null)
                {
                    // An unknown local order fails fast with a plain Exception before any token or
                    // HTTP call is made; it is logged and rethrown like any other error.
                    throw new Exception("OrderIntegration não encontrado");
                }
                
                var service = _shippingIfoodService;
                var token = await TokenIfood();
                var deliveryAvailabilityResult = 
                    await service
                        .GetDeliveryAvailabilities(token, ordeIntegration.ORIGINALID);

                var deliveryAvailability = 
                    deliveryAvailabilityResult
                        .ContentToObject<DeliveryAvailabilityResponse>();
                
                var liberacaoDeliveryModel = new LiberacaoDeliveryModel();
                
                liberacaoDeliveryModel.id = deliveryAvailability.id;
                liberacaoDeliveryModel.cotacao = new Cotacao()
                {
                    valorBruto = deliveryAvailability.quote.grossValue,
                    acrescimo = deliveryAvailability.quote.raise,
                    desconto = deliveryAvailability.quote.discount,
                    valorLiquido = deliveryAvailability.quote.netValue
                }; 
                liberacaoDeliveryModel.tempoDelivery = new TempoDelivery()
                {
                    min = deliveryAvailability.deliveryTime.min,
                    max = deliveryAvailability.deliveryTime.max
                };
                liberacaoDeliveryModel.distanciaEmMetros = deliveryAvailability.distance;
                liberacaoDeliveryModel.temPagamentoDisponivel = deliveryAvailability.hasPaymentMethods;

                // The mapping from here down to the return repeats the coordinate overload's
                // mapping, so a change to one should be made to both.
                foreach (var item in deliveryAvailability.paymentMethods)
                    liberacaoDeliveryModel.formasPagamento.Add(new FormaPagamentoEntrega()
                    {
                        id = item.id,
                        bandeira = item.brand,
                        responsavel = item.liability,
                        tipoPagamento = item.paymentType,
                        metodo = item.method
                    });

                return liberacaoDeliveryModel;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }
        #endregion
    }
}
