/*
 * Sends the two authentication requests to the API through BaseService. Each public method only
 * picks its resource path and hands off to EnviarAsync, which builds the full URL from
 * AuthSettings, sends the request and attaches the serialized request to the response.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Consumer.Auth.Provider.Models.Auth;
using Consumer.Providers.Application.Services;
using Microsoft.Extensions.Logging;

namespace Consumer.Auth.Provider.Services
{
    public interface IAuthenticationService
    {
        Task<AuthResponse> AuthenticateAsync(AuthenticateCredentialsRequest request, CancellationToken cancellationToken = default);

        Task<AuthResponse> RefreshTokenAsync(RefreshCredentialsRequest request, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Obtém os tokens com usuário e senha ou com o refresh token; um status de erro volta na resposta.
    /// </summary>
    public class AuthenticationService : BaseService, IAuthenticationService
    {
        private readonly AuthSettings _settings;

        public AuthenticationService(AuthSettings settings, IHttpClientFactory clientFactory, ILogger logger, Action<IBaseService> initOptions = null)
            : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }

        public Task<AuthResponse> AuthenticateAsync(AuthenticateCredentialsRequest request, CancellationToken cancellationToken = default)
        {
            return EnviarAsync(request, "auth/token", cancellationToken);
        }

        public Task<AuthResponse> RefreshTokenAsync(RefreshCredentialsRequest request, CancellationToken cancellationToken = default)
        {
            return EnviarAsync(request, "auth/refresh", cancellationToken);
        }

        private async Task<AuthResponse> EnviarAsync<TRequest>(TRequest request, string recurso, CancellationToken cancellationToken)
            where TRequest : Consumer.Providers.Application.Models.Request
        {
            // TrimEnd keeps a single slash whether or not the address ends with one: an address
            // ending in "/api/v1/" or in "/api/v1" gives "/api/v1/auth/token" either way. A null
            // AuthApiAddress throws NullReferenceException here.
            request.ResourceUrl = $"{_settings.AuthApiAddress.TrimEnd('/')}/{recurso}";

            var response = await RequestAsync<TRequest, AuthResponse>(request, cancellationToken);
            // Serializing with request.GetType() writes the properties of the runtime type, so
            // User, Password and Code, or RefreshToken, are included.
            response.JsonRequest = JsonSerializer.Serialize(request, request.GetType());
            return response;
        }
    }
}
