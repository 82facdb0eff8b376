/*
 * Empty base for query parameter objects; it holds no state and has only a parameterless
 * constructor.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.V2.Repositories;

namespace CALVONO.Common.Data.Command.Patterns.V2.Repositories
{
    public class CmdBaseParam
    {
        public CmdBaseParam()
        {
            
        }
    }
}
