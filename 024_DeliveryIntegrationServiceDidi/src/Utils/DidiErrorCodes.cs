/*
 * Names the platform's authentication error numbers and gives an English message for each known
 * error number. GetMessage matches on literal numbers rather than on the properties, so a number
 * changed in one place must be changed in the other. GetAuthErrorCodes gathers the seven
 * properties into the list that ThrowWhenNotSuccess uses to tell auth failures from other errors.
 */
using System.Web;

namespace DeliveryIntegration.Service.Didi.Utils
{
    public static class DidiErrorCodes
    {
        // error_number constants
        public static int AuthTokenMinLength => 10002;
        public static int AuthTokenFailed => 10100;
        public static int AuthTokenShop => 10101;
        public static int AuthTokenExpired => 10102;
        public static int AuthTokenGetAppFailed => 14103;
        public static int AuthTokenAppIDDoesntExists => 14105;
        public static int AuthTokenAppSecretsWrong => 14106;

        // Get error messages by error number
        public static string GetMessage(int errorCode)
        {
            // Stays null for 14104 and for any number not listed, so callers must handle a null
            // message.
            string message = null;

            switch (errorCode)
            {
                case 10002:
                    message = "Parameter error.";
                    break;
                case 10100:
                    message = "Get auth_token failed.";
                    break;
                case 10101:
                    message = "This shop does not have auth_token.";
                    break;
                case 10102:
                    message = "auth_token has expired. Please refresh it.";
                    break;
                case 14103:
                    message = "Get app failed.";
                    break;
                // Recognized but given no message, so it returns null just like an unknown code.
                case 14104:
                    //resource not exists
                    break;
                case 14105:
                    message = "app_id does not exist.";
                    break;
                case 14106:
                    message = "app_secret is wrong.";
                    break;
            }

            return message;
        }

        /// <summary>
        /// Builds a new array on each call, so a caller cannot change the list others see. 14104 is
        /// not in it and is treated as a non-auth error.
        /// </summary>
        public static int[] GetAuthErrorCodes()
        {
            return new int[]
            {
                AuthTokenMinLength,
                AuthTokenFailed,
                AuthTokenShop,
                AuthTokenExpired,
                AuthTokenGetAppFailed,
                AuthTokenAppIDDoesntExists,
                AuthTokenAppSecretsWrong
            };
        }
    }
}
