/*
 * Shape of an error payload: a wrapper whose Error holds an HTTP status code, a success flag and a
 * message.
 */
namespace Consumer.Manager.Provider.Models.IfoodGateway
{
    public class ErrorIfoodResponse
    {
        public ErrorIfood Error { get; set; }
    }

    public class ErrorIfood
    {
        public System.Net.HttpStatusCode Code { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
