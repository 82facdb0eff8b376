/*
 * Contract that takes any Entity Framework DbContext subtype and returns a bool.
 */
using System.Data.Entity;

namespace CALVONO.Common.Data.EF
{
    public interface IContextManager
    {
        bool RefreshConnection<T>(T context) where T : DbContext;
    }
}
