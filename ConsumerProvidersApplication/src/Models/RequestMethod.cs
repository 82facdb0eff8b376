/*
 * HTTP verbs for a provider request; each upper-case name is an alias with the same value.
 */
namespace Consumer.Providers.Application.Models
{
    public enum RequestMethod
    {
        Get,
        GET = Get,
        Post,
        POST = Post,
        Put,
        PUT = Put,
        Delete,
        DELETE = Delete
    }
}
