/*
 * Builds an authentication client whose one member is an AuthenticationService created from the
 * given settings, a CustomHttpClientFactory, a CustomNullLogger and the optional initOptions
 * callback. The constructor is private, so CreateClient is the only way to obtain one.
 */
using System;
using Consumer.Auth.Provider.Services;
using Consumer.Core.Providers.Customizations;
using Consumer.Providers.Application.Services;

namespace Consumer.Auth.Provider
{
    public interface IAuthClient
    {
        IAuthenticationService Auth { get; }
    }

    /// <summary>
    /// Cliente da API de autenticação.
    /// </summary>
    public class AuthClient : IAuthClient
    {
        public IAuthenticationService Auth { get; private set; }

        private AuthClient(AuthSettings settings, Action<IBaseService> initOptions)
        {
            Auth = new AuthenticationService(settings, new CustomHttpClientFactory(), new CustomNullLogger<AuthClient>(), initOptions);
        }

        public static IAuthClient CreateClient(AuthSettings settings, Action<IBaseService> initOptions = null)
        {
            return new AuthClient(settings, initOptions);
        }
    }
}
