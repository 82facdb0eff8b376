/*
 * Declares the authentication contract. It offers several ways to obtain a token, each wrapped in
 * SingleResponse<string>. It also covers clearing tokens and logging out, validating tokens and
 * responses, and saving and reading ConsumerAuthSettings.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Providers.Application.Models;
using Consumer.ServiceAbstractions.Services.Auth.AuthModels;
using System.Threading.Tasks;

namespace Consumer.Services.Auth
{
    public interface IAuthService
    {
        Task<SingleResponse<string>> AuthAsync();
        Task<SingleResponse<string>> AuthAsync(string user, string password);
        /// <summary>
        /// The three AuthAsync overloads differ only in their arguments; this one adds an int code
        /// to user and password.
        /// </summary>
        Task<SingleResponse<string>> AuthAsync(string user, string password, int code);
        Task<SingleResponse<string>> AuthByRefreshTokenAsync();
        Task<SingleResponse<string>> GetRefreshedAccessTokenAsync();
        void ClearTokens(string description);
        void Logout(string description);
        bool ValidateAccessToken(string accessToken);
        void ValidateResponse(Response response);
        IExecutionResponse SaveCredentials(ConsumerAuthSettings settings);
        SingleResponse<ConsumerAuthSettings> GetCredentials();
    }
}
