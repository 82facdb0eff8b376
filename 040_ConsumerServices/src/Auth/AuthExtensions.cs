/*
 * Reads claims from a JWT access token string into the shapes the services use. CreateInfo fills
 * an AuthTokenInfo with identity, merchant, database and role claims. GetResourceErrors turns the
 * ResourceErrors claim into a list of messages. Neither method lets an exception escape. Each logs
 * the exception through the optional logger and returns what it has built so far.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Providers.Application.Jwt;
using Consumer.ServiceAbstractions.Services.Auth.AuthModels;
using Consumer.Utils.Extensions.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Auth
{
    public static class AuthExtensions
    {
        public static AuthTokenInfo CreateInfo(ILogger logger, string accessToken)
        {
            var info = new AuthTokenInfo();

            // A null or empty token yields a blank AuthTokenInfo without calling the claim helpers
            // or the logger.
            if (string.IsNullOrEmpty(accessToken))
                return info;

            try
            {
                // Numeric claims are set only when they parse. A missing or non-numeric "sub", and
                // likewise "ConsumerDatabaseId" below, leaves the field at its default.
                if (int.TryParse(accessToken.GetJwtTokenClaimValue("sub"), out int subscriptionCustomerId))
                    info.SubscriptionCustomerId = subscriptionCustomerId;
                info.Name = accessToken.GetJwtTokenClaimValue("name");
                info.Email = accessToken.GetJwtTokenClaimValue("email");
                info.ConsumerVersion = accessToken.GetJwtTokenClaimValue("ConsumerVersion");
                info.MerchantId = accessToken.GetJwtTokenClaimValue("MerchantId");
                info.MerchantCode = accessToken.GetJwtTokenClaimValue("MerchantCode");
                info.MerchantName = accessToken.GetJwtTokenClaimValue("MerchantName");
                info.MerchantUrl = accessToken.GetJwtTokenClaimValue("MerchantUrl");
                if (int.TryParse(accessToken.GetJwtTokenClaimValue("ConsumerDatabaseId"), out int connectDbId))
                    info.ConnectDbId = connectDbId;
                // Every claim of type "role" is collected, so a token carrying several role claims
                // gives several entries.
                info.Roles = accessToken.GetJwtToken().Claims.Where(r => r.Type == "role").Select(r => r.Value).ToList();
            }
            catch (System.Exception e)
            {
                // Fields assigned before the failure keep their values, so the caller receives a
                // partially filled object rather than an error.
                logger?.WriteException(e);
            }

            return info;
        }

        public static IEnumerable<string> GetResourceErrors(ILogger logger, string accessToken)
        {
            List<string> retorno = new List<string>();

            try
            {
                var resourceErrors = accessToken.GetJwtTokenClaimValue("ResourceErrors");
                if (string.IsNullOrEmpty(resourceErrors))
                    return retorno;

                // A comma is taken to mean a JSON array of several messages; for example ["a","b"]
                // gives two items. Without a comma, the whole claim value becomes one item.
                if (resourceErrors.Contains(","))
                {
                    try
                    {
                        retorno = JsonConvert.DeserializeObject<List<string>>(resourceErrors);
                    }
                    catch (JsonReaderException e)
                    {
                        logger?.WriteException(e);
                        // Text that contains a comma but is not valid JSON, such as a,b, is kept
                        // whole as a single item.
                        retorno = new List<string>() { resourceErrors };
                    }
                }
                else
                    retorno = new List<string>() { resourceErrors };
            }
            catch (System.Exception e)
            {
                // Any other failure returns the list as it stood, which is still the empty list at
                // this point because no later statement can throw.
                logger?.WriteException(e);
            }
            return retorno;
        }

    }
}
