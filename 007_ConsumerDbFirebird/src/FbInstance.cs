/*
 * Pairs the build type with the Firebird instance that an environment targets.
 */
using Consumer.Common;

namespace Consumer.Db.Firebird
{
    public class FbInstance
    {
        public TipoBuildEnum TipoBuild { get; set; }

        public InstanciasFirebird InstanciaFirebird { get; set; }
    }
}
