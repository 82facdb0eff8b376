/*
 * Treats a request result as successful exactly when its StatusCode is zero.
 */
using Consumer.CommonObjects.RequestResults;

namespace Consumer.Utils.Extensions.RequestResults
{
    public static class RequestResultExtensions
    {
        public static bool IsSuccess(this IRequestResult self)
        {
            return self.StatusCode == 0;
        }
    }
}
