/*
 * Identifies two Firebird instances, each carrying a display description.
 */
using System.ComponentModel;

namespace Consumer.Db.Firebird
{
    public enum InstanciasFirebird
    {
        [Description("Firbird Default")]
        Default = 0,
        [Description("Firbird Consumer")]
        FirebirdConsumer = 1
    }
}
