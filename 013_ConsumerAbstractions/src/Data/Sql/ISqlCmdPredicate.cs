using System.Collections.Generic;

namespace Consumer.Abstractions.Data.Sql
{
    /// <summary>
    /// Part of a SQL condition that carries its own parameters for the enclosing command.
    /// </summary>
    public interface ISqlCmdPredicate
    {
        /// <summary>
        /// Uma lista de parÃ¢metros utilizados neste predicado
        /// </summary>
        List<ISqlCmdParam> Parameters { get; set; }
    }
}
