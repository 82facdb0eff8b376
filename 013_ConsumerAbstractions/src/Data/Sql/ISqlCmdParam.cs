namespace Consumer.Abstractions.Data.Sql
{
    /// <summary>
    /// One named parameter value for an ISqlCmd.
    /// </summary>
    public interface ISqlCmdParam
    {
        /// <summary>
        /// O nome do parÃ¢metro
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// O valor do parÃ¢metro
        /// </summary>
        object Value { get; set; }
    }
}
