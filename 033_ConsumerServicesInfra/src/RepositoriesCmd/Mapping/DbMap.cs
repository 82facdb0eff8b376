/*
 * Maps rows of Firebird's MON$STATEMENTS monitoring table into SqlStatement objects, and reads a
 * single DataHora value. Only MON$TIMESTAMP is tested for DBNull; when it is NULL, TimeStamp keeps
 * its initial value.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.DbCmd;
using Consumer.Utils.Extensions;
using System;
using System.Data;
using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class DbMap
    {
        public static SqlStatement MapToSqlStatement(IDataReader reader)
        {
            var statInfo = new SqlStatement
            {
                ID = Helper.ToInt32(reader["MON$STATEMENT_ID"]),
                ConnectionID = Helper.ToInt32(reader["MON$ATTACHMENT_ID"]),
                TransactionID = Helper.ToInt32(reader["MON$TRANSACTION_ID"]),
                State = Helper.ToInt16(reader["MON$STATE"]),
                SqlText = reader["MON$SQL_TEXT"].ToString(),
                StatID = Helper.ToInt32(reader["MON$STAT_ID"])
            };

            if (reader["MON$TIMESTAMP"] != System.DBNull.Value)
            {
                statInfo.TimeStamp = Helper.ToDateTime(reader["MON$TIMESTAMP"]);
            }

            return statInfo;
        }

        /// <summary>
        /// Has no DBNull test; a NULL DataHora is handed to Helper.ToDateTime as it is.
        /// </summary>
        public static DateTime MapToDataHora(IDataReader reader)
        {
            return Helper.ToDateTime(reader["DataHora"]);
        }
    }
}
