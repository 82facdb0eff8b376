namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    /// <summary>
    /// Linking code of the authorization-code flow; error is filled instead when the request fails.
    /// </summary>
    public class UserCodeResponse
    {
        public string userCode { get; set; }
        public string authorizationCodeVerifier { get; set; }
        public string verificationUrl { get; set; }
        public string verificationUrlComplete { get; set; }
        public int expiresIn { get; set; }
        public UserCodeError error { get; set; }
    }

    public class UserCodeError
    {
        public string code { get; set; }
        public string message { get; set; }
    }
}
