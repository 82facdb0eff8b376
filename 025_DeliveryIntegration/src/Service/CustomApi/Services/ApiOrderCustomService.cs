using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;
using DeliveryIntegration.Domain.Models.OpenDelivery;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.CustomApi.Models;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.CustomApi.Services
{
  /// <summary>
  /// HTTP client for the platform's custom API; SetProvider must run before any call, because each
  /// URL comes from _config.
  /// </summary>
  public class ApiOrderCustomService : IApiOrderCustomService
  {
    /// <summary>
    /// Header that carries the access token on every request.
    /// </summary>
    private const string API_KEY_NAME = "XApiKey";

    private IWebRequestService requestService;

    private DeliveryCustomApiConfig _config;

    public bool WriteLog { get; set; }
    public ILogger Logger { get; set; }

    public ApiOrderCustomService(IWebRequestService requestService)
    {
      this.requestService = requestService;
    }

    /// <summary>
    /// Define o provedor de serviços.
    /// </summary>
    public void SetProvider(DeliveryCustomApiConfig config)
    {
      _config = config;
    }

    /// <summary>
    /// Lista os eventos disponíveis.
    /// </summary>
    public async Task<SendResult> GetEventsAsync(string token)
    {
      SendResult resultado = null;

      //Se não localizar o endereço
      if(string.IsNullOrEmpty(_config.PoolingUrl))
      {
        throw new RuleValidationException("Endereço de Pooling vazio.");
      }

      //Enviando para API de terceiro
      using (var request = new HttpRequestMessage(HttpMethod.Get, $"{_config.PoolingUrl}"))
      {
        request.Headers.Add(API_KEY_NAME, token);
        resultado = await requestService.SendAsync<HttpRequestMessage>(request);
      }

      return resultado;
    }

    /// <summary>
    /// Consulta os detalhes do pedido.
    /// </summary>
    public async Task<SendResult> GetOrderDetailsAsync(string token, string orderId)
    {
      SendResult resultado = null;

      //Enviando para API de terceiro
      using (var request = new HttpRequestMessage(HttpMethod.Get, $"{_config.OrderDetailsUrl}/{orderId}"))
      {
        request.Headers.Add(API_KEY_NAME, token);
        resultado = await requestService.SendAsync<HttpRequestMessage>(request);
      }

      return resultado;
    }

    /// <summary>
    /// Altera o status do pedido.
    /// </summary>
    /// <param name="orderId">Id do pedido.</param>
    /// <param name="param">Parâmetros de alteração.</param>
    public async Task<SendResult> ChangeOrderStatusAsync(string token, string orderId, ChangeStatusParam param)
    {
      SendResult resultado = null;

      // The status is sent as its enum member name, so renaming a StatusOrderIntegration member
      // changes what the platform receives.
      var reqData = new
      {
        orderId = orderId,
        status = param.Status.ToString(),
        justification = param.Justification
      }.SerializeToString();

      //Enviando para API de terceiro
      using (var request = new HttpRequestMessage(HttpMethod.Post, $"{_config.OrderStatusUpdateUrl}"))
      {
        request.Headers.Add(API_KEY_NAME, token);
        request.Content = new StringContent(reqData, Encoding.UTF8, "application/json");
        resultado = await requestService.SendAsync<HttpRequestMessage>(request);
      }

      return resultado;
    }

    /// <summary>
    /// Envia os detalhes do pedido para o terceiro.
    /// </summary>
    /// <param name="detail">Entidade com as informações do
    /// pedido.</param>
    public async Task<SendResult> SendOrderDetailAsync(string token, OrderDetail detail)
    {
      SendResult resultado = null;

      var reqData = detail.SerializeToString();

      //Enviando para API de terceiro
      using (var request = new HttpRequestMessage(HttpMethod.Post, $"{_config.PostOrderDetailsUrl}"))
      {
        request.Headers.Add(API_KEY_NAME, token);
        request.Content = new StringContent(reqData, Encoding.UTF8, "application/json");
        resultado = await requestService.SendAsync<HttpRequestMessage>(request);
      }

      return resultado;
    }
  }
}
