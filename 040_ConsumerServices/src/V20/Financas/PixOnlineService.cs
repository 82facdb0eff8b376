/*
 * Creates, polls and cancels Pix payments through a payment hub client, and records their progress
 * on the shared DefinicoesPagtoPix object. Inicializar must run first to build the hub client and
 * the configuration service. Each hub call sends a user token, read from configuration, together
 * with PaymentHubApiConfig.AppToken. GerarPagamento finds the user's pix method and creates the
 * payment. VerificarStatus and CancelarPagamento call the hub, fetch the payment again by id, and
 * build the result from that fetched payment. Failures are logged and returned inside the response
 * instead of being thrown.
 */
using Consumer.CommonObjects.Responses;
using Consumer.PaymentHub.Provider;
using Consumer.PaymentHub.Provider.Models.Requests;
using Consumer.PaymentHub.Provider.Models.Responses;
using System;
using System.Threading.Tasks;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels;
using CALVONO.Common;
using Consumer.Services.Pagamento;
using Consumer.Services.PaymentHub;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using PixOnlineModels = Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels;

namespace Consumer.Services.V20.Financas
{
    public class PixOnlineService : ServiceUnit, IPixOnlineService
    {
        /// <summary>
        /// Sent as both Acquirer and Provider when looking up payment methods, and copied into
        /// Provedor on every returned model.
        /// </summary>
        private const string PROVIDER_NAME = "iugu";
        /// <summary>
        /// Type filter for the payment-method lookup, so only pix methods come back.
        /// </summary>
        private const string PAYMENT_METHOD_TYPE = "pix";

        /// <summary>
        /// Both fields stay null until Inicializar runs, so calling any hub method earlier throws
        /// inside the try and comes back as an error response.
        /// </summary>
        private IPaymentHubClient _paymentHubClient;
        private IConfiguracaoService _srvConfig;

        /// <summary>
        /// Must be set by the caller before GerarPagamento. It supplies the amount, order code and
        /// customer data, and the methods write the payment id, status and authorization code back
        /// into it. If it is null, the NullReferenceException is caught and wrapped.
        /// </summary>
        public PixOnlineModels.DefinicoesPagamentoPix DefinicoesPagtoPix { get; set; }

        public override void Inicializar()
        {
            base.Inicializar();
            // Builds the hub client against the URL from PaymentHubApiConfig. The client's
            // sub-clients PaymentMethods and Payments are used by every operation below.
            _paymentHubClient = PaymentHubClient.CreateClient(PaymentHubApiConfig.GetApiUrl());
            _srvConfig = ConfiguracaoFlyweight.CreateConfiguracaoService();
        }

        
        public string GetUserPaymentHubToken()
        {
            // Returns only the Model of the configuration lookup, which may be null or empty. Each
            // caller checks this before building a request.
            return _srvConfig.Selecionar<string>(ParametrosEnum.PaymentHubUserToken).Model;
        }

        public async Task<SingleResponse<TransacaoPagamentoPix>> GerarPagamento()
        {
            SingleResponse<TransacaoPagamentoPix> execution = null;

            try
            {
                var userToken = GetUserPaymentHubToken();
                // A missing token raises a plain Exception, which the general catch turns into an
                // error response.
                if (string.IsNullOrEmpty(userToken))
                    throw new Exception("Token não informado!");


                var request = new UserPaymentMethodsRequest(userToken, PaymentHubApiConfig.AppToken)
                {
                    Acquirer = PROVIDER_NAME,
                    Provider = PROVIDER_NAME,
                    Type = PAYMENT_METHOD_TYPE
                };


                var paymentMethodResponse = await _paymentHubClient.PaymentMethods.GetByUserAsync(request);
                // A null response, a response with an error, and an empty list all raise the same
                // ArgumentNullException, so the caller cannot tell these cases apart.
                if (paymentMethodResponse == null || paymentMethodResponse.HasError() || paymentMethodResponse.Count == 0)
                    throw new ArgumentNullException(nameof(paymentMethodResponse));

                // Count was checked above, so FirstOrDefault returns an element here. When the
                // user has several pix methods, the first one listed is used.
                var methodId = paymentMethodResponse.FirstOrDefault().Id;
                // A fresh GUID for each call, so every call creates a separate payment at the hub,
                // even for the same order.
                var referenceId = Guid.NewGuid().ToString();
                var amount = DefinicoesPagtoPix.ValorPix;
                

                // Charges DefinicoesPagtoPix.ValorPix in one installment. The description embeds
                // CodigoPedido, for example "Pagamento PDV Referente ao Pedido 123 - Pix Online".
                var requestPayment = new CreatePaymentRequest(methodId, referenceId, amount, userToken, PaymentHubApiConfig.AppToken)
                {
                    Installments = 1,
                    Description = $"Pagamento PDV Referente ao Pedido {DefinicoesPagtoPix.CodigoPedido} - Pix Online",
                    Customer = new Consumer.PaymentHub.Provider.Models.Customer
                    {
                        Name = DefinicoesPagtoPix.Nome,
                        Email = DefinicoesPagtoPix.Email,
                        Document = DefinicoesPagtoPix.CnpjOuCpf,
                    }                    
                };

                var response = await _paymentHubClient.Payments.CreateAsync(requestPayment);
                if (response.HasError())
                    throw new Exception(response.ErrorMessage);

                // PagamentoId stored here is the id that later status checks and cancellations
                // pass to the hub.
                DefinicoesPagtoPix.PagamentoId = response.Id.ToString();
                DefinicoesPagtoPix.Situacao = response.Status.ToString();
                DefinicoesPagtoPix.NumeroAutorizacao = response.Details.AuthorizationCode.ToString();


                // Mixes local order data (CodigoPedido, ValorPix) with hub data. Only PixId is
                // null-guarded; the other Details and Pix fields are dereferenced directly.
                execution = new SingleResponse<TransacaoPagamentoPix>()
                {
                    Model = new TransacaoPagamentoPix
                    {

                        CodigoPedido = DefinicoesPagtoPix.CodigoPedido,
                        ValorPix = DefinicoesPagtoPix.ValorPix,
                        PagamentoId = response.Id.ToString(),
                        Status = response.Status.ToString(),
                        PixTransactionId = response.Details.Pix.PixTransactionId.ToString(),
                        PixImageInBase64 = response.Details.Pix.PixImageInBase64.ToString(),
                        AuthorizationCode = response.Details.AuthorizationCode.ToString(),
                        ReferenceId = response.ReferenceId.ToString(),
                        PaymentMethodName = response.PaymentMethodName.ToString(),
                        Provedor = PROVIDER_NAME,
                        ErrorMessage = response.ErrorMessage,
                        EndToEndId = response.Details.Pix.PixId?.ToString()
                    }
                    
                };

                return execution;
            }

            catch (ResponseException ex)
            {
                Logger?.WriteException(ex, null, "GerarPagamento");
                // A ResponseException carries the hub response, which is converted so its error
                // details reach the caller.
                execution = ex.Response.ToSingleResponse<TransacaoPagamentoPix>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex, null, "GerarPagamento");
                execution = new SingleResponse<TransacaoPagamentoPix>(ex);
            }

            // Reached only after one of the catches, because the success path returns early.
            return execution;
        }

        public async Task<SingleResponse<TransacaoPagamentoPix>> VerificarStatus(string pagamentoId)
        {            
            SingleResponse<TransacaoPagamentoPix> execution = null;
            try
            {
                // With a null pagamentoId the whole block is skipped and the method returns null
                // rather than a response object.
                if(pagamentoId != null) {  

                    var userToken = GetUserPaymentHubToken();

                    if (string.IsNullOrEmpty(userToken))
                        throw new Exception("Token não informado!");

                    var request = new CheckPaymentStatusRequest(pagamentoId, userToken, PaymentHubApiConfig.AppToken);
                    // Only this call's error flag is used. The returned data comes from the
                    // GetByIdAsync call that follows.
                    var response = await _paymentHubClient.Payments.CheckStatusAsync(request);

                    if (response.HasError())
                        throw new Exception(response.ErrorMessage);

                    var requestPayment = new GetPaymentRequest(pagamentoId, userToken, PaymentHubApiConfig.AppToken);
                    var responsePayment = await _paymentHubClient.Payments.GetByIdAsync(requestPayment);    

                    if(responsePayment.HasError())
                        throw new Exception(responsePayment.ErrorMessage);

                    // The shared object is updated only when the status text equals the
                    // description of StatusTransacaoPix.Confirmado. Any other status, such as
                    // pending, leaves Situacao and NumeroAutorizacao untouched.
                    if (responsePayment.Status.ToString() == EnumHelper.GetDescription(StatusTransacaoPix.Confirmado)) {
                        DefinicoesPagtoPix.Situacao = responsePayment.Status.ToString();
                        DefinicoesPagtoPix.NumeroAutorizacao = responsePayment.Details.AuthorizationCode.ToString();
                    }
                        

                    // Unlike the other two methods, ValorPix here is the Amount reported by the
                    // hub, not the locally set value.
                    execution = new SingleResponse<TransacaoPagamentoPix>()
                    {
                        Model = new TransacaoPagamentoPix
                        {
                            CodigoPedido = DefinicoesPagtoPix.CodigoPedido,
                            ValorPix = responsePayment.Amount,
                            PagamentoId = responsePayment.Id.ToString(),
                            Status = responsePayment.Status.ToString(),
                            PixTransactionId = responsePayment.Details.Pix.PixTransactionId.ToString(),
                            PixImageInBase64 = responsePayment.Details.Pix.PixImageInBase64.ToString(),
                            AuthorizationCode = responsePayment.Details.AuthorizationCode.ToString(),
                            ReferenceId = responsePayment.ReferenceId.ToString(),
                            PaymentMethodName = responsePayment.PaymentMethodName.ToString(),
                            Provedor = PROVIDER_NAME,
                            ErrorMessage = responsePayment.ErrorMessage,
                            EndToEndId = responsePayment.Details.Pix.PixId?.ToString()
                        }
                        
                    };

                    return execution;

                }            
            }
            catch (Exception ex)
            {
                // This method has only the general catch, so a ResponseException is wrapped as an
                // exception instead of being converted from its carried response.
                Logger?.WriteException(ex, null, "VerificarStatus");
                execution = new SingleResponse<TransacaoPagamentoPix>(ex);
            }

            return execution;
        }

        public async Task<SingleResponse<TransacaoPagamentoPix>> CancelarPagamento(string pagamentoId, bool forcarCanto = false)
        {
            SingleResponse<TransacaoPagamentoPix> execution = null;
            try
            {
                // A null pagamentoId skips the block and returns null, as in VerificarStatus.
                if(pagamentoId != null) {  

                    // Unless forced, the status is checked first and an already confirmed payment
                    // is returned unchanged instead of being cancelled. That check can itself
                    // update DefinicoesPagtoPix through VerificarStatus.
                    if(forcarCanto == false)
                    {
                        var checkStatus = await VerificarStatus(pagamentoId);

                        // Null-conditional access, so a null result or model simply falls through
                        // to the cancellation.
                        if(checkStatus?.Model?.Status == EnumHelper.GetDescription(StatusTransacaoPix.Confirmado))
                            return checkStatus;
                    }

                    var userToken = GetUserPaymentHubToken();

                    if (string.IsNullOrEmpty(userToken))
                        throw new Exception("Token não informado!");
                    
                    var request = new CancelPaymentRequest(pagamentoId, userToken, PaymentHubApiConfig.AppToken);
                    var response = await _paymentHubClient.Payments.CancelAsync(request);

                    if (response.HasError())
                        throw new Exception(response.ErrorMessage);
                    
                    // The payment is read back after cancelling, so the returned status is the one
                    // the hub reports, not an assumed one.
                    var requestPayment = new GetPaymentRequest(pagamentoId, userToken, PaymentHubApiConfig.AppToken);
                    var responsePayment = await _paymentHubClient.Payments.GetByIdAsync(requestPayment);    

                    if(responsePayment.HasError())
                        throw new Exception(responsePayment.ErrorMessage);
                    
                    // Only a confirmed Cancelado status clears PagamentoId and NumeroAutorizacao,
                    // so the shared object no longer points at the cancelled payment. Any other
                    // status leaves them set.
                    if (responsePayment.Status.ToString() == EnumHelper.GetDescription(StatusTransacaoPix.Cancelado))
                    {
                        DefinicoesPagtoPix.PagamentoId = null;
                        DefinicoesPagtoPix.NumeroAutorizacao = null;
                        DefinicoesPagtoPix.Situacao = responsePayment.Status.ToString();
                    }

                    execution = new SingleResponse<TransacaoPagamentoPix>()
                    {
                        Model = new TransacaoPagamentoPix
                        {
                            CodigoPedido = DefinicoesPagtoPix.CodigoPedido,
                            ValorPix = DefinicoesPagtoPix.ValorPix,
                            PagamentoId = responsePayment.Id.ToString(),
                            Status = responsePayment.Status.ToString(),
                            PixTransactionId = responsePayment.Details.Pix.PixTransactionId.ToString(),
                            PixImageInBase64 = responsePayment.Details.Pix.PixImageInBase64.ToString(),
                            AuthorizationCode = responsePayment.Details.AuthorizationCode.ToString(),
                            ReferenceId = responsePayment.ReferenceId.ToString(),
                            PaymentMethodName = responsePayment.PaymentMethodName.ToString(),
                            Provedor = PROVIDER_NAME,
                            ErrorMessage = responsePayment.ErrorMessage,
                            EndToEndId = responsePayment.Details.Pix.PixId?.ToString()
                        }                        
                    };

                    // The returned model still carries the hub's payment id, even when the shared
                    // PagamentoId was just cleared.
                    return execution;

                }            
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex, null, "CancelarPagamento");
                execution = ex.Response.ToSingleResponse<TransacaoPagamentoPix>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex, null, "CancelarPagamento");
                execution = new SingleResponse<TransacaoPagamentoPix>(ex);
            }

            return execution;
        }

        /// <summary>
        /// Maps hub status strings to Portuguese labels without regard to case. For example,
        /// "Confirmed" is lowered to "confirmed" and becomes "Confirmado". A null status throws
        /// from ToLower, because this method has no catch.
        /// </summary>
        public string StatusPixOnlineFormatado(string status)
        {
            switch (status.ToLower())
            {
                case "pending":
                    return "Pendente";
                case "canceled":
                    return "Cancelado";
                case "confirmed":
                    return "Confirmado";
                case "refunded":
                    return "Estornado";
                // Matches only the single joined word, with no spaces or underscores.
                case "manualreconciliation":
                    return "Reconciliação Manual";
                default:
                    // Unknown statuses are returned with their original casing, not the lowered
                    // form.
                    return status;
            }
        }
    }
}
