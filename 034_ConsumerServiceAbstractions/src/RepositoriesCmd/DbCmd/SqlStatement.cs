/*
 * Holds one SQL statement record: its IDs, state, optional timestamp and the SQL text. It only
 * carries data and has no behaviour.
 */
using System;
namespace Consumer.ServiceAbstractions.RepositoriesCmd.DbCmd
{
    /// <summary>
    /// Sql Statement.
    /// </summary>
    public class SqlStatement
    {
        public int ID { get; set; }

        public int ConnectionID { get; set; }

        public int TransactionID { get; set; }

        public short State { get; set; }

        /// <summary>
        /// Null when the record has no timestamp.
        /// </summary>
        public DateTime? TimeStamp { get; set; }

        public string SqlText { get; set; }

        public int StatID { get; set; }
    }
}
