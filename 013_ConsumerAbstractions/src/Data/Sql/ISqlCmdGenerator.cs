using System.Data;

namespace Consumer.Abstractions.Data.Sql
{
    /// <summary>
    /// Interface genÃ©rica para um gerador de comando SQL
    /// </summary>
    public interface ISqlCmdGenerator<TParam, TEntity>
    {
        /// <summary>
        /// Builds the SQL command for the given parameter.
        /// </summary>
        ISqlCmd CreateCommand(TParam param);
        /// <summary>
        /// Converts the current row of the reader into one entity.
        /// </summary>
        TEntity Map(IDataReader reader);
    }
}
