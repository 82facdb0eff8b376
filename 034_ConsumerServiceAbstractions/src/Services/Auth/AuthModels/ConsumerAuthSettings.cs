/*
 * Holds a numeric code with a user name and password.
 */
namespace Consumer.ServiceAbstractions.Services.Auth.AuthModels
{
    public class ConsumerAuthSettings
    {
        public int Code { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
