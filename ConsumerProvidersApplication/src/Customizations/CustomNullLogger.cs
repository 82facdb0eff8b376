/*
 * NullLogger subclass that adds nothing, so every log call is discarded.
 */
using Microsoft.Extensions.Logging.Abstractions;

namespace Consumer.Core.Providers.Customizations
{
    public class CustomNullLogger<T> : NullLogger<T>
    {
    }
}
