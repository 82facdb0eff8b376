using System.Collections.Generic;

namespace Consumer.Abstractions.Data.Sql
{
    /// <summary>
    /// SQL text plus the parameters it references; names in Parameters should match the
    /// placeholders in SqlText.
    /// </summary>
    public interface ISqlCmd
    {
        /// <summary>
        /// Texto da instruÃ§Ã£o SQL
        /// </summary>
        string SqlText { get; set; }

        /// <summary>
        /// Uma coleÃ§Ã£o de parÃ¢metros utilizados no comando
        /// </summary>
        List<ISqlCmdParam> Parameters { get; set; }
    }
}
