// Stand-in for the Owin package (not served): the application builder a Startup class configures.
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
    }
}
