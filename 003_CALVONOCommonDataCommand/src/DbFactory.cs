/*
 * Empty class with only a parameterless constructor; it has no state and no behavior.
 */
namespace CALVONO.Common.Data.Command
{
    public class DbFactory
    {
        public DbFactory()
        {
        }
    }
}
